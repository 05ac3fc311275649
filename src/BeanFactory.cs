using UnityEngine;

public class BeanFactory {
}
