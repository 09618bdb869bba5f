/*
 * Forwards each 2D trigger entry on its object to the bunny's TriggerEnteredFromBox.
 */
using UnityEngine;

public class MrkvaEater : MonoBehaviour
{
    public Bunny zajko;

    private void OnTriggerEnter2D(Collider2D col)           //Eat the carrot
    {
        zajko.TriggerEnteredFromBox(col);
    }
}
