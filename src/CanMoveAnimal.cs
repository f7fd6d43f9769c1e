/*
 * Carries one public flag, canMove, which starts true.
 */
using UnityEngine;

public class CanMoveAnimal : MonoBehaviour
{
    public bool canMove = true;
}
