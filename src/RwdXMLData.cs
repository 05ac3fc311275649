using UnityEngine;

public class RwdXMLData {
}
