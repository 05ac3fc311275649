using UnityEngine;

public class PostProcessSplines {
}
