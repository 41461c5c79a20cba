/*
 * Stores an integer on a game object, zero by default.
 */
using UnityEngine;

public class CardsNumber : MonoBehaviour {

    public int number = 0;
}
