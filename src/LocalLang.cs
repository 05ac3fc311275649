using UnityEngine;

public class LocalLang {
}
