using UnityEngine;

public class XMLFactory {
}
