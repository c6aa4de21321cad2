/*
 * Simulates cooking a patty: two short rays from spawnPosition measure how long each side has
 * touched a Grill-tagged collider, and CheckState turns those totals into states. Each state shows
 * one of seven pre-spawned child models and hides the rest, and retags and renames the object:
 * Food while half done, PreparedFood with a patty_cooked name once both sides are cooked,
 * SpoiledFood when burnt. A looping sizzle plays while either side is on the grill.
 */
using UnityEngine;

public class PattyController : MonoBehaviour
{
    // this raycast is to be faced downwards so that the change of the patty can occur 

    [SerializeField] private Transform spawnPosition;

    private float rayDistance = 0.25f;
    [SerializeField] private GameObject rawPatty;
    [SerializeField] private GameObject halfCookedPatty;
    [SerializeField] private GameObject halfBurntPatty;
    [SerializeField] private GameObject cookedPatty;
    [SerializeField] private GameObject burntPatty;

    /// <summary>
    /// Seconds of grill contact per side: a side counts as cooked from cookTime up to burntTime,
    /// burnt past burntTime, and either side reaching allBurntTime burns the whole patty.
    /// </summary>
    [SerializeField] private float cookTime;
    [SerializeField] private float burntTime;
    [SerializeField] private float allBurntTime;
    private string controllerName = "Patty Controller";
    private bool playAudioTop = false;
    private bool playAudioBottom = false;
    public AudioSource audio;

    GameObject raw;
    GameObject topHalfCooked;
    GameObject bottomHalfCooked;
    GameObject topHalfBurnt;
    GameObject bottomHalfBurnt;
    GameObject cooked;
    GameObject burnt;

    /// <summary>
    /// Accumulated grill time per side; the timers only grow and are never reset, so separate
    /// stints on the grill add up.
    /// </summary>
    float topSideTimer;
    float bottomSideTimer;
    public bool topCooked;
    public bool bottomCooked;
    bool topBurnt;
    bool bottomBurnt;

    // Start is called before the first frame update
    void Start()
    {
        Quaternion rotUpsideDown = Quaternion.Euler(0, 0, 180);

        // All seven models are created once at spawnPosition as children and swapped with
        // SetActive, so nothing is created or destroyed while cooking. The top half-cooked and
        // bottom half-burnt copies are flipped 180 degrees about z.
        raw = Instantiate(rawPatty, spawnPosition.position, Quaternion.identity, transform);
        topHalfCooked = Instantiate(halfCookedPatty, spawnPosition.position, rotUpsideDown, transform);
        bottomHalfCooked = Instantiate(halfCookedPatty, spawnPosition.position, Quaternion.identity, transform);
        topHalfBurnt = Instantiate(halfBurntPatty, spawnPosition.position, Quaternion.identity, transform);
        bottomHalfBurnt = Instantiate(halfBurntPatty, spawnPosition.position, rotUpsideDown, transform);
        cooked = Instantiate(cookedPatty, spawnPosition.position, Quaternion.identity, transform);
        burnt = Instantiate(burntPatty, spawnPosition.position, Quaternion.identity, transform);

        raw.SetActive(true);
        topHalfCooked.SetActive(false);
        bottomHalfCooked.SetActive(false);
        topHalfBurnt.SetActive(false);
        bottomHalfBurnt.SetActive(false);
        cooked.SetActive(false);
        burnt.SetActive(false);
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        Ray rayBottomSide = new Ray(spawnPosition.position, spawnPosition.up);
        Ray rayTopSide = new Ray(spawnPosition.position, -spawnPosition.up);
        Debug.DrawRay(spawnPosition.position, spawnPosition.up * rayDistance, Color.red);
        Debug.DrawRay(spawnPosition.position, -spawnPosition.up * rayDistance, Color.red);

        // The sound reacts to the play flags set by the raycasts further down, so it follows the
        // previous frame's contact.
        if (playAudioTop == true || playAudioBottom == true)
        {
            if (audio.isPlaying == false)
            {
                audio.loop = true;
                audio.Play();
            }
        }
        else
        {
            audio.loop = false;
            audio.Stop();
        }


            RaycastHit hit;
        // The ray along spawnPosition.up advances topSideTimer and the ray along -up advances
        // bottomSideTimer; only the nearest hit within 0.25 units counts, so anything else between
        // the patty and the grill keeps that side from cooking.
        if (Physics.Raycast(rayBottomSide, out hit, rayDistance))
        {
            if (hit.collider.CompareTag("Grill"))
            {
                topSideTimer += Time.deltaTime;
                playAudioTop = true;
            } else 
            {
                playAudioTop = false;
            }
        } else
        {
            playAudioTop = false;
        }

        RaycastHit hit2;
        if (Physics.Raycast(rayTopSide, out hit2, rayDistance))
        {
            if (hit2.collider.CompareTag("Grill"))
            {
                bottomSideTimer += Time.deltaTime;
                playAudioBottom = true;
            } else 
            {
                playAudioBottom = false;
            }
        } else 
        {
            playAudioBottom = false;
        }

        CheckState();
    }
    private void CheckState()
    {
        // With cookTime 5 and burntTime 10, the top becomes cooked once at 6 seconds; past 10 it
        // becomes burnt and topCooked is cleared, which stops the fully cooked check below.
        if (topSideTimer >= cookTime && topSideTimer <= burntTime && topCooked == false)
        {
            ChangeStateCookedTop();
            topCooked = true;
        }
        else if (topSideTimer >= burntTime && topBurnt == false)
        {
            ChangeStateBurntTop();
            topCooked = false;
            topBurnt = true;
        }

        if (bottomSideTimer >= cookTime && bottomSideTimer <= burntTime && bottomCooked == false)
        {
            ChangeStateCookedBottom();
            bottomCooked = true;
        }
        else if (bottomSideTimer >= burntTime && bottomBurnt == false)
        {
            ChangeStateBurntBottom();
            bottomCooked = false;
            bottomBurnt = true;
        }

        // When the second side becomes cooked, its half model shows and this switches to the fully
        // cooked model in the same frame; later calls hit the guard inside and do nothing.
        if (topCooked == true && bottomCooked == true)
        {
            ChangeStateCookedAll();
        }

        if(topBurnt == true && bottomBurnt == true )
        {
            ChangeStateBurntAll();
        }

        // Either side reaching allBurntTime burns the whole patty even if the other side is raw.
        if (topSideTimer >= allBurntTime || bottomSideTimer >= allBurntTime)
            {
                ChangeStateBurntAll();
            }
        
    }
    void ChangeStateCookedTop()
    {
        if (topHalfCooked.activeSelf == false && cooked.activeSelf == false && burnt.activeSelf == false)
        {
            raw.SetActive(false);
            topHalfCooked.SetActive(true);
            bottomHalfCooked.SetActive(false);
            topHalfBurnt.SetActive(false);
            bottomHalfBurnt.SetActive(false);
            cooked.SetActive(false);
            burnt.SetActive(false);

            gameObject.tag = "Food";
            name = controllerName;

            Debug.Log("Top Side Cooked!");
        }
    }

    void ChangeStateCookedBottom()
    {
        if (bottomHalfCooked.activeSelf == false && cooked.activeSelf == false && burnt.activeSelf == false)
        {
            raw.SetActive(false);
            topHalfCooked.SetActive(false);
            bottomHalfCooked.SetActive(true);
            topHalfBurnt.SetActive(false);
            bottomHalfBurnt.SetActive(false);
            cooked.SetActive(false);
            burnt.SetActive(false);

            gameObject.tag = "Food";
            name = controllerName;

            Debug.Log("Bottom Side Cooked!");
        }
    }

    void ChangeStateBurntTop()
    {
        // The guards skip half states once the full cooked or burnt model is showing, so a side
        // burning after the patty is fully cooked leaves the cooked model and its PreparedFood tag
        // in place until ChangeStateBurntAll runs.
        if (topHalfBurnt.activeSelf == false && cooked.activeSelf == false && burnt.activeSelf == false)
        {
            raw.SetActive(false);
            topHalfCooked.SetActive(false);
            bottomHalfCooked.SetActive(false);
            topHalfBurnt.SetActive(true);
            bottomHalfBurnt.SetActive(false);
            cooked.SetActive(false);
            burnt.SetActive(false);

            gameObject.tag = "Food";
            name = controllerName;

            Debug.Log("Top Side Burnt!");
        }
    }

    void ChangeStateBurntBottom()
    {
        if (bottomHalfBurnt.activeSelf == false && cooked.activeSelf == false && burnt.activeSelf == false)
        {
            raw.SetActive(false);
            topHalfCooked.SetActive(false);
            bottomHalfCooked.SetActive(false);
            topHalfBurnt.SetActive(false);
            bottomHalfBurnt.SetActive(true);
            cooked.SetActive(false);
            burnt.SetActive(false);

            gameObject.tag = "Food";
            name = controllerName;

            Debug.Log("Bottom Side Burnt!");
        }
    }

    void ChangeStateCookedAll()
    {
        if (cooked.activeSelf == false && burnt.activeSelf == false)
        {
            raw.SetActive(false);
            topHalfCooked.SetActive(false);
            bottomHalfCooked.SetActive(false);
            topHalfBurnt.SetActive(false);
            bottomHalfBurnt.SetActive(false);
            cooked.SetActive(true);
            burnt.SetActive(false);

            gameObject.tag = "PreparedFood";
            // The patty_cooked suffix with the PreparedFood tag is what CollisionDetection looks
            // for before adding a patty to the working order.
            name = controllerName + "_patty_cooked";

            Debug.Log("Patty Cooked!");
        }
    }

    void ChangeStateBurntAll()
    {
        // Only burnt's own visibility guards this state, so it overrides the cooked model; no
        // method turns burnt off again, so this state is final.
        if (burnt.activeSelf == false)
        {
            raw.SetActive(false);
            topHalfCooked.SetActive(false);
            bottomHalfCooked.SetActive(false);
            topHalfBurnt.SetActive(false);
            bottomHalfBurnt.SetActive(false);
            cooked.SetActive(false);
            burnt.SetActive(true);

            gameObject.tag = "SpoiledFood";
            name = controllerName + "_patty_burnt";

            Debug.Log("Patty Burnt!");
        }
    }
}
