/*
 * Drives one enemy on the grid while the game is running. Each frame it picks a random one-unit
 * step, checks it with a linecast, slides toward the accepted cell, and strikes the player when
 * close. CheckMove and Move share targetPos, moveH/moveV and isCheckMove: CheckMove only draws a
 * new step while isCheckMove is true, and Move sets it back once the target is reached. Attack
 * sets isAttack, which blocks new steps while the player is in range.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    string[] dirArray = new string[]{ "up","down","left","right"};
    float moveSpeed = 1;

    bool isCheckMove = true;
    Transform playerTf;
    bool isAttack;

    float moveV, moveH;
    Vector2 targetPos;
    RaycastHit2D hit;
    public BoxCollider2D colliderEnemy;
    public LayerMask layerItem;
    float attackRate;//攻击频率
    public Animator aniEnemy;
    // Start is called before the first frame update
    void Start()
    {
        playerTf = GameObject.Find("Player").GetComponent<Transform>();

        targetPos = transform.position;
        // Speed grows with the level: on day 10 it is 1 + 10 × 0.01 = 1.1 units per second.
        moveSpeed += GameManager.Instance.GetDay() * 0.01f;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.isGame)
        {
            CheckMove();
            Move();
            Attack();
            if (GameManager.Instance.GetFood()<=0)
            {
                Destroy(this.gameObject);
            }
        }
    }

    void CheckMove()
    {
        if (moveH==0||moveV==0)
        {
            if (isCheckMove)
            {
                if (!isAttack)
                {
                    isCheckMove = false;
                    确定方向和距离();//获取方向

                    //射线检测Box Collider 2D
                    colliderEnemy.enabled = false; 
                    // The enemy's own collider is off during the cast so the line does not report
                    // the enemy itself; anything on layerItem within one unit blocks the step.
                    hit = Physics2D.Linecast(transform.position, new Vector3(transform.position.x + moveH, 
                        transform.position.y + moveV,transform.position.z),layerItem);
                    colliderEnemy.enabled = true;
                    if (hit.transform==null)
                    {
                        targetPos += new Vector2(moveH, moveV);
                    }
                    else
                    {
                        //撞墙了
                        isCheckMove = true;
                        // A blocked step leaves targetPos unchanged and turns checking back on, so
                        // a new direction is drawn on the next frame.
                        moveV = 0;
                        moveH = 0;
                    }
                }
            }
        }
    }

    void Move()
    {
        if (Vector2.Distance(transform.position,targetPos)>0)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPos, Time.deltaTime * moveSpeed);
        }
        else
        {
            isCheckMove = true;
            moveV = 0;
            moveH = 0;
        }
    }
    void Attack()
    {
        // attackRate starts at 0, so the first frame in range already strikes; after that it
        // strikes every 0.5 seconds and takes 10 food each time. For example, staying in range for
        // 1.2 s gives hits at 0, 0.5 and 1.0 s, which is 30 food.
        if (Vector2.Distance(transform.position,playerTf.position)<1.05f)
        {
            // 攻击
            attackRate -= Time.deltaTime * 1;
            isAttack = true;
            if (attackRate<=0)
            {
                attackRate = 0.5f;
                aniEnemy.SetTrigger("attack");
                playerTf.GetComponent<Animator>().SetTrigger("hurt");
                GameManager.Instance.SetHp("Hurt", 10);
                playerTf.GetComponent<Player>().HurtAudio();
            }
        }
        else
        {
            isAttack = false;
        }
    }

    void 确定方向和距离()
    {
        // Random.Range with int bounds excludes the upper bound, so each of the four directions
        // has an equal chance.
        switch (dirArray[Random.Range(0,dirArray.Length)])
        {
            case "up":
                moveV = 1;
                moveH = 0;
                break;
            case "down":
                moveV = -1;
                moveH = 0;
                break;
            case "left":
                moveH = -1;
                moveV = 0;
                // Moving left gives an x-scale of 1 and moving right gives -1, the reverse of
                // Player's mapping, so the enemy sprite flips the other way.
                this.transform.localScale = new Vector2(-moveH, 1);
                break;
            case "right":
                moveH = 1;
                moveV = 0;
                this.transform.localScale = new Vector2(-moveH, 1);
                break;
        }
    }
}
