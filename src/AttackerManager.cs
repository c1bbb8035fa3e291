/*
 * Handles the tip of a tentacle: while its parent tentacle extends, a trigger hit decides whether
 * to catch or split a water drop, strike an enemy tentacle, or stop at a wall. Start takes the
 * TentacleManager from the parent transform, so this object must sit directly under the tentacle.
 * Caught or split drops are parented here, and FixedUpdate then eases every child toward this
 * position. The isExtending flag on the shared TentacleManager gates all hit handling, and a
 * catch, a split or a wall hit clears it.
 */
using UnityEngine;

public class AttackerManager : MonoBehaviour
{
    public Transform tentacle;
    public TentacleManager tentacleManager;
    public TentacleManager beAttackedManager;
    public float WaterOffsetX;

    // Start is called before the first frame update
    void Start()
    {
        tentacle = transform.parent;

        tentacleManager = tentacle.gameObject.GetComponent<TentacleManager>();
    }

    void FixedUpdate()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Moves each child 10% of the remaining distance per physics step, so a held drop
            // trails the tip smoothly instead of snapping to it.
            transform.GetChild(i).position = Vector3.Lerp(transform.GetChild(i).position, transform.position, 0.1f);
        }
    }
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Hits are ignored unless the tentacle is extending; clearing isExtending below ends the
        // reach, so later contacts during the same pass do nothing.
        if(tentacleManager.isExtending)
        {
            //WaterDrop Catching & Dividing
            if(collision.gameObject.CompareTag("WaterDrop"))
            {
                GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>().PlayAudio(GeneralData.Audio_Touch);

                // Only a drop that is being dragged and has not been split yet is divided; both
                // halves are flagged isDivided, so neither can be split again, e.g. volume 8
                // becomes two drops of 4.
                if (!collision.gameObject.GetComponent<WaterdropControl>().isDivided && collision.gameObject.GetComponent<WaterdropControl>().State == GeneralData.WaterdropState_Drag)
                {
                    collision.gameObject.GetComponent<WaterdropControl>().Volume /= 2;
                    collision.gameObject.GetComponent<WaterdropControl>().isDivided = true;

                    GameObject DividedWaterDrop = Instantiate(tentacleManager.WaterDrop, collision.gameObject.transform.position, Quaternion.Euler(0, 0, 0));
                    DividedWaterDrop.transform.position = collision.gameObject.transform.position;
                    
                    // Parenting the copy here lets FixedUpdate pull it along with the tip.
                    DividedWaterDrop.transform.parent = transform;

                    DividedWaterDrop.GetComponent<WaterdropControl>().anim.SetBool("isPicked", true);
                    DividedWaterDrop.GetComponent<WaterdropControl>().Volume = collision.gameObject.GetComponent<WaterdropControl>().Volume;
                    DividedWaterDrop.GetComponent<WaterdropControl>().Speed = 0;
                    DividedWaterDrop.GetComponent<WaterdropControl>().State = GeneralData.WaterdropState_Drag;
                    DividedWaterDrop.GetComponent<WaterdropControl>().WaterdropShape(true);
                    DividedWaterDrop.GetComponent<WaterdropControl>().isDivided = true;

                    tentacleManager.waterdrop = DividedWaterDrop.GetComponent<WaterdropControl>();

                    tentacleManager.isExtending = false;

                    Debug.Log("WaterDrop Divided!");
                }
                else

                {
                    collision.gameObject.GetComponent<WaterdropControl>().WaterdropStateChange(true);

                    collision.gameObject.transform.parent = transform;
                    tentacleManager.waterdrop = collision.gameObject.GetComponent<WaterdropControl>();

                    tentacleManager.isExtending = false;

                    Debug.Log("WaterDrop Caught!");
                }
            }

            //Enemy Attack & Split
            if (collision.gameObject.CompareTag("Tentacle") && tentacleManager.slimeID != collision.gameObject.GetComponent<TentacleManager>().slimeID)
            {
                GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>().PlayAudio(GeneralData.Audio_Attack);

                beAttackedManager = collision.gameObject.GetComponent<TentacleManager>();
                
                Instantiate(beAttackedManager.Explosion, transform.position, transform.rotation);

                // The amount returned by SlimeBeHit goes into the drop the hit tentacle holds;
                // with no drop held, it becomes a new drop only when it is at least 1.
                if (beAttackedManager.waterdrop && beAttackedManager.waterdrop != null)
                {
                    beAttackedManager.waterdrop.Volume += beAttackedManager.slimeControl.SlimeBeHit();
                    beAttackedManager.waterdrop.WaterdropStateChange(false);
                }
                else
                {
                    float v = beAttackedManager.slimeControl.SlimeBeHit();
                    if (v >= 1)
                    {
                        Debug.Log("WaterDrop created!");

                        GameObject waterdrop = Instantiate(beAttackedManager.WaterDrop, transform.position, Quaternion.Euler(0, 0, 0));
                        waterdrop.transform.position = transform.position;
                        waterdrop.GetComponent<WaterdropControl>().WaterdropInit(v);
                    }
                }

                collision.gameObject.GetComponent<TentacleManager>().BeAttacked();
                
            }

            //Wall Detecting
            if (collision.gameObject.CompareTag("Wall"))
            {
                tentacleManager.isExtending = false;
            }
        }
    }
}
