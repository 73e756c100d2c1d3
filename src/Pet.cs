/*
 * Controls a single pet on a map. Init sets the level, table entry, stage index, sprite and a
 * collider sized to the sprite. Start begins two coroutines: one wanders to a nearby point every
 * few seconds and one drops a coin through CoinManager, and both skip their action while is_select
 * is set. SetTarget either jumps or tweens to a target, turning the pet to face it. onmovedone
 * pulls the pet back inside the map bounds after a move or a drag.
 */
using UnityEngine;
using System.Collections;

public class Pet : MonoBehaviour {

    public int LEVEL;
    /// <summary>
    /// Set to LEVEL / 6, the index of the map that holds this level.
    /// </summary>
    public int CHUON;
    /// <summary>
    /// When true, Start places the pet at a random in-bounds point at once. GopLevel_ clears it so
    /// a fused pet stays where it formed.
    /// </summary>
    public bool is_need_to_set_pos = true;

    public static Vector3 ROTATIONLEFT = new Vector3( 0 , 180, 0);
    public static Vector3 ROTATIONRIGHT = new Vector3(0, 0, 0);

    

    public SpriteRenderer SPRITERENDERER;
    /// <summary>
    /// The wander range, set in Start to the sprite height / 1.2: a sprite 1.2 units tall steps up
    /// to 1 unit on each axis.
    /// </summary>
    float d_random = 0;
    public Color color = Color.white;

    

	// Use this for initialization
	public void Init (int level) 
    {
        LEVEL = level;
        ST_PET = st_petTable.getst_petByID(LEVEL);
        CHUON = LEVEL / 6;

        if (SPRITERENDERER == null)
        {
            SPRITERENDERER = GetComponent<SpriteRenderer>();
        }
        SPRITERENDERER.sprite = PetManager.I.SPRITES_PRES[LEVEL];


        CircleCollider2D c2d = (CircleCollider2D)collider2D;
        if (c2d != null)
        {
            // The radius is the mean of the half-width and half-height, so a 2 × 1 sprite gets
            // 0.75. The center is raised by half the radius.
            c2d.radius = (SPRITERENDERER.sprite.bounds.size.x + SPRITERENDERER.sprite.bounds.size.y) / 4.0f;
            c2d.center = new Vector2(0, c2d.radius /2);
        }



	}

    void Start()
    {
        if (SPRITERENDERER == null)
        {
            SPRITERENDERER = GetComponent<SpriteRenderer>();
        }

        d_random = (SPRITERENDERER.sprite.bounds.size.y)/1.2f;

        TryToStartCoroutines();

        if (is_need_to_set_pos)
        {
            SetTarget(true, true, 2);
        }
    }

    public void TryToStartCoroutines()
    {
        // The saved enumerators are stopped first so that restarts from Map.SetMap do not stack
        // duplicate loops.
        if (automoving_f != null)
        {
            StopCoroutine(automoving_f);
        }
        if (auto_poop_f != null)
        {
            StopCoroutine(auto_poop_f);
        }
        
        automoving_f = automoving();
        auto_poop_f = auto_poop();
        
        
        StartCoroutine(automoving_f);
        StartCoroutine(auto_poop_f);
    }
    public void StopCoroutines()
    {
        if (automoving_f != null)
        {
            StopCoroutine(automoving_f);
        }
        if (auto_poop_f != null)
        {
            StopCoroutine(auto_poop_f);
        }
    }

    
    

	// Update is called once per frame
	void Update () 
    {
	
	}
    Vector3 TARGET;

    public st_pet ST_PET;

    public void SetTarget(bool is_inbound = false, bool is_bien = false,float time = 2)
    {
        if (is_inbound)
        {
            TARGET = Map.I.RandomApos();
        }
        else
        {
            TARGET = transform.localPosition + new Vector3(Random.Range(-d_random, d_random), Random.Range(-d_random, d_random), 0);
            // Uses the same y-based depth rule as Map.RandomApos.
            TARGET.z = TARGET.y / 1000.0f - 2;
        }

        if (TARGET.x > transform.localPosition.x)
        {
            transform.localEulerAngles = ROTATIONRIGHT;
        }
        else
        {
            transform.localEulerAngles = ROTATIONLEFT;
        }
        // When is_bien is set the pet is placed at once; otherwise it tweens over time seconds and
        // calls onmovedone at the end.
        if (is_bien)
        {
            transform.localPosition = TARGET;
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", TARGET, "islocal", true, "time", time, "oncomplete", "onmovedone"));
        
    }
    }

    public IEnumerator auto_poop_f;
    IEnumerator auto_poop()
    {
        // A random first delay staggers the pets so they do not all act together.
        yield return new WaitForSeconds(Random.Range(0, 3f));
        while (true)
        {
            if (!is_select)
            {
                StartCoroutine(OnShowMoney());
            }
            yield return new WaitForSeconds(Random.Range(3.5f, 4.5f));
        }
      
    }

    IEnumerator OnShowMoney()
    {
        yield return new WaitForSeconds(0.7f);

        // The upper bound is + 1 because integer Random.Range excludes its maximum, so coin_index2
        // can be picked.
        CoinManager.I.AddACoinUp(Random.Range(ST_PET.coin_index1, ST_PET.coin_index2 + 1), transform.position);
    }


    public IEnumerator automoving_f;
    IEnumerator automoving()
    {
        yield return new WaitForSeconds(Random.Range(0, 3f));
        while (true)
        {
            if (!is_select)
            {
                SetTarget(false, false, 2);

            }
            yield return new WaitForSeconds(Random.Range(3.1f, 4.5f));
        }
    }


    public void onmovedone()
    {
        // Only a pet outside the START–END rectangle, compared in world positions, is sent back to
        // a random in-bounds point over 1.5 s.
        if(transform.position.x < Map.I.POINT_START.position.x ||
            transform.position.x > Map.I.POINT_END.position.x ||
            transform.position.y < Map.I.POINT_START.position.y ||
            transform.position.y > Map.I.POINT_END.position.y)
        SetTarget(true, false,1.5f);
    }

    public void ongopdone()
    {
        if (gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }

    

    /// <summary>
    /// iTween calls this from PetManager while v goes from 0 to 1. It fades alpha to 0, grows the
    /// scale to 20× and drifts the pet downward each frame.
    /// </summary>
    void movethispettoupdatespace_valueto(float v )
    {
        color.a = 1-v;
            SPRITERENDERER.color = color;

        transform.localScale = Vector3.one * (1+v*19);
        transform.Translate(Vector3.down * Time.deltaTime);
    }
    public bool is_select;
}
