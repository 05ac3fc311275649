using UnityEngine;

public class AndroidMyCardPlatform {
}
