/*
 * Moves a 2D player from the horizontal axis and the Jump button, sets the animator's running,
 * jump, fall and idle parameters, and reacts to tagged collisions. Update runs movement before
 * switchjump each frame, so a jump started this frame sets the jump flag before the state check.
 * isground gates jumping: it is cleared on a jump and set again on touching a ground-tagged
 * object. checkpoint holds the respawn point that death uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ctrl : MonoBehaviour
{
    public Rigidbody2D gangti;
    public float speed;
    public float jumpforce;
    public Animator anim;
    public LayerMask ground;
    public Collider2D coll;
    public GameObject deadbody;
    Vector2 checkpoint;
    public bool isground = true;
    void Start()
    {
        checkpoint = transform.position;
    }

    
    void Update()
    {
       movement();
       switchjump();
    }

	private void movement()
	{
        // GetAxis is smoothed and sets speed, while GetAxisRaw is -1, 0 or 1 and only sets facing.
        float horizon =  Input.GetAxis("Horizontal");
        float face = Input.GetAxisRaw("Horizontal");
        
        if(horizon != 0){
            // Speed is doubled, so horizon 0.5 with speed 5 gives an x velocity of 5. With zero
            // input this line is skipped and x velocity keeps its last value.
            gangti.velocity = new Vector2(horizon * speed * 2, gangti.velocity.y);
            anim.SetFloat("running",Mathf.Abs(horizon));
        }
        if(face != 0){
            // Mirrors the sprite: x scale is the negated direction, so right input gives -1.
            transform.localScale = new Vector3(-face, 1, 1);
        }
		if (Input.GetButton("Jump") && isground == true)
        {
            gangti.AddForce(Vector2.up * jumpforce);
                anim.SetBool("jump", true);
            isground = false;
        }
        
	}
	private void switchjump(){
        anim.SetBool("idle",false);
        // Jump becomes fall once vertical velocity turns negative. Fall returns to idle only when
        // jump is off and the collider touches the ground layer.
        if (anim.GetBool("jump") == true)
        {
            if(gangti.velocity.y < 0)
            {
                anim.SetBool("jump", false);
                    anim.SetBool("fall", true);
            }
        }
        else if (coll.IsTouchingLayers(ground))
        {
            anim.SetBool("fall", false);
            anim.SetBool("idle", true);
        }
        
    }
	
	private void OnCollisionEnter2D(Collision2D other)
	{
        if (other.gameObject.CompareTag("ground")) 
        {
            isground = true;
        }
        if (other.gameObject.CompareTag("trap")) 
        {
            
            death();
        }
        // Each checkpoint is used once; until the first one is touched, checkpoint stays at the
        // level start.
        if(other.gameObject.CompareTag("checkpoint")){
            checkpoint = other.gameObject.transform.position;
            Destroy(other.gameObject);
            Debug.Log("djjdjdjd");
        }
        if(other.gameObject.CompareTag("nextlevel")){
            // Loads the next scene in build order.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        }
        if(other.gameObject.CompareTag("apple")){
            Destroy(other.gameObject);
            
        }

	}

	private void death()
	{
        // The corpse stays where the player died, then the player moves to the last checkpoint.
        Instantiate(deadbody, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), transform.rotation);
        transform.position = checkpoint;
		
	}
}
