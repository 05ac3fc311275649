/*
 * Pairs two values of any two types as public fields.
 */
using UnityEngine;

public class DualObj<T1, T2> {
    public T1 obj1;
    public T2 obj2;
}
