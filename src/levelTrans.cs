/*
 * Loads the scene at build index 1 when the player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class levelTrans : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            SceneManager.LoadScene(1);
        }
    }
}
