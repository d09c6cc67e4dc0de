/*
 * After 180 seconds of player survival, plays the wall animation and break sound. One second later
 * it plays the conveyor sound, removes wallObj and lets the walkway platform fall under physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallSmash : MonoBehaviour
{
    GameObject player;
    bool isfallen = false;
    public GameObject wallObj;
    public GameObject walkwayPlatform;
    public AudioSource conveyFall;
    public AudioSource wallBreak;
    // Start is called before the first frame update
    void Start()
    {
        isfallen = false;
        player = GameObject.Find("Player");

    }

    // Update is called once per frame
    void Update()
    {
        if(player.GetComponent<PlayerResources>().time>180f && !isfallen){
            // The flag is set before the coroutine starts, so frames during the one-second wait
            // cannot start it again.
            isfallen = true;
            StartCoroutine(DestroyWall());
        }
    }
    IEnumerator DestroyWall(){
        gameObject.GetComponent<Animator>().SetBool("destroyWall" , true);
        wallBreak.Play();
        yield return new WaitForSeconds(1f);
        conveyFall.Play();
        Destroy(wallObj);
        walkwayPlatform.GetComponent<Rigidbody>().isKinematic = false;

    }

}
