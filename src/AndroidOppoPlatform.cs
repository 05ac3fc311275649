using UnityEngine;

public class AndroidOppoPlatform {
}
