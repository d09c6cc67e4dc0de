/*
 * Once the player's survival time passes 180 seconds, starts the gate animation and pole sound,
 * lets both gate bodies fall under physics, and plays the break sound 1.5 seconds later.
 */
using UnityEngine;

public class GateSmash : MonoBehaviour
{
    GameObject player;
    bool isfallen = false;
    public GameObject Gate1;
    public AudioSource PoleFall;
    public AudioSource GateBreak;
    public GameObject Gate2;
    // Start is called before the first frame update
    void Start()
    {
        isfallen = false;
        player = GameObject.Find("Player");

    }

    // Update is called once per frame
    void Update()
    {
        if (player.GetComponent<PlayerResources>().time>180f && !isfallen)
        {
            DestroyGate();
        }
    }
    private void DestroyGate()
    {
        gameObject.GetComponent<Animator>().SetBool("destroyGate" , true);
        PoleFall.Play();
        Gate1.GetComponent<Rigidbody>().isKinematic = false;
        Gate2.GetComponent<Rigidbody>().isKinematic = false;
        GateBreak.PlayDelayed(1.5f);
        // Setting isfallen keeps Update from starting the sequence again on later frames.
        isfallen = true;
    }


}
