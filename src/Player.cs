/*
 * Moves the player one grid cell per button press and handles whatever the step runs into. The
 * buttons only set moveH/moveV. Move, run each frame while isGame is true, checks the target cell
 * with a linecast and then commits the step, eats food or takes the exit before sliding toward
 * targetPos. isCanMove blocks a new check until the current slide ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Button buttonUp, buttonDown, buttonLeft, buttonRight;
    float moveV, moveH;

    bool isCanMove = true;
    /// <summary>
    /// Starts at (0,0) and only changes by whole-unit steps.
    /// </summary>
    Vector2 targetPos;
    RaycastHit2D hit;
    public LayerMask layerItem;//射线碰撞道具文件
    public Collider2D colliderPlay;

    public Animator aniPlayer;
    public AudioSource audioPlay;
    public AudioClip clipHurt;
    public AudioClip clipFood;
    // Start is called before the first frame update
    void Start()
    {
        buttonUp.onClick.AddListener(() => { OnClickMove("up"); });
        buttonDown.onClick.AddListener(() => { OnClickMove("down"); });
        buttonLeft.onClick.AddListener(() => { OnClickMove("left"); });
        buttonRight.onClick.AddListener(() => { OnClickMove("right"); });
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.isGame)
        {
            Move();
        }
    }

    void Move()
    {
        if (moveH!=0||moveV!=0)
        {
            if (isCanMove)
            {
                //可以移动
                isCanMove = false;

                //做射线碰撞的检测Collider
                colliderPlay.enabled = false;
                // The player's collider is off during the cast so the line does not hit the
                // player. A clear step costs 1 food, so three clear steps from 50 leave 47.
                hit = Physics2D.Linecast(transform.position, new Vector3(transform.position.x + moveH,
                    transform.position.y + moveV, transform.position.z), layerItem);
                colliderPlay.enabled = true;
                if (hit.transform==null)
                {
                    //可以移动
                    targetPos += new Vector2(moveH, moveV);
                    //消耗食物值
                    GameManager.Instance.SetHp("Hurt",1);
                }
                else
                {
                    // A blocked step costs no food. Only food items are stepped into, through
                    // EatFood. Any other tag leaves targetPos unchanged, so the branch below
                    // clears the direction in the same frame.
                    string tag = hit.collider.tag;
                    //碰撞到了死胡同
                    switch (tag)
                    {
                        case "Exit":
                            // The day is saved before the reload so that the new GameManager reads
                            // it back.
                            GameManager.Instance.SaveData(1);
                            GameManager.Instance.加载下一关();
                            break;
                        case "汽水":
                            EatFood(10);
                            break;
                        case "苹果":
                            EatFood(20);
                            break;
                    }
                }
            }
        }
        // Slides at 5 units per second. On arrival the direction is cleared, so each press gives
        // at most one step.
        if (Vector2.Distance(transform.position,targetPos)>0)
        {
            transform.position = Vector2.MoveTowards(transform.position,targetPos, Time.deltaTime * 5);
        }
        else
        {
            isCanMove = true;
            moveV = 0;
            moveH = 0;
        }
    }
    //点击移动方法
    void OnClickMove(string dir)
    {
        if (dir=="up")
        {
            moveV = 1;
            moveH = 0;
        }
        if (dir == "down")
        {
            moveV = -1;
            moveH = 0;
        }
        if (dir == "left")
        {
            moveH = -1;
            moveV = 0;
            this.transform.localScale = new Vector2(moveH, 1);
        }
        if (dir == "right")
        {
            moveH = 1;
            moveV = 0;
            this.transform.localScale = new Vector2(moveH, 1);
        }
    }

    void EatFood(int num)
    {
        // The player steps into the food's cell, and the item found by this frame's linecast is
        // destroyed. Food then grows by num (10 or 20).
        targetPos += new Vector2(moveH, moveV);
        aniPlayer.SetTrigger("attack");
        //消除物体
        Destroy(hit.collider.gameObject);
        GameManager.Instance.SetHp("Add", num);

        audioPlay.clip = clipFood;
        audioPlay.Play();
    }

    public void HurtAudio()
    {
        audioPlay.clip = clipHurt;
        audioPlay.Play();
    }

    private void OnDrawGizmos()
    {
        // Draws the one-unit check segment in the editor.
        Gizmos.DrawLine(transform.position,new Vector2(transform.position.x + moveH, transform.position.y+moveV));
    }
}
