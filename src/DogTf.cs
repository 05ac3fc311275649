using UnityEngine;

public class DogTf {
}
