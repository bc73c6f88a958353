/*
 * Opens a gift box into a ball, either after it has been enabled for five seconds or when
 * CreateBall is called. Opening hides the ball image, plays the open-box sound and a particle
 * effect, and spawns a ball under the box's parent at the parent's origin. The ball's level is
 * half of AppData's max ball level, and it is saved into AppData.ballLv at _index. The ball then
 * pops in scale and the box deactivates itself. OnEnable resets the flags so a pooled box can open
 * again.
 */
using UnityEngine;
using DG.Tweening;

public class GiftBox : MonoBehaviour {
    
    public int _index;
    /// <summary>
    /// Set once the ball is spawned; both opening paths check it, so a box yields at most one ball
    /// per enable.
    /// </summary>
    bool isCreate= false;
    float getTimer = 0;
    /// <summary>
    /// Set while the pop tween runs; its callback clears it and hides the box.
    /// </summary>
    bool isScale = false;
    public GameObject ballImage;
    void OnEnable()
    {
        ballImage.SetActive(true);
        isCreate = false;
        isScale = false;
        getTimer = 0;
    }
    // Use this for initialization
    void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        getTimer += Time.deltaTime;
        if (getTimer>=5)
        {
            // After opening, Update returns here every frame until the tween callback deactivates
            // the object.
            if (isCreate)
            {
                return;
            }
            ballImage.SetActive(false);
            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Openbox, false);
            EffectItem eItem = EffectPool._instance.CreateOne(transform.position, 4);
            eItem.transform.parent = transform;
            eItem.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
            eItem.GetComponent<ParticleSystem>().Play();
            isCreate = true;
            GameObject ball= Instantiate(MergeLayer._instance.ball, transform.parent);
            DragOnPic ballPic= ball.GetComponent<DragOnPic>();
            ball.transform.localPosition = Vector3.zero;
            // Integer division, floored at 1: a max level of 7 gives 3, and a max level of 1 gives
            // 0, so it becomes 1.
            ballPic.id = AppData.Instance.MaxBallLv / 2==0?1 : AppData.Instance.MaxBallLv / 2;
            ballPic.Refresh();
            AppData.Instance.ballLv[_index] = ballPic.id;
            if (!isScale)
            {
                isScale = true;
                Sequence popSeq = DOTween.Sequence();
                popSeq.Append(ballPic.transform.DOScale(1.5f, 0.2f));
                popSeq.Append(ballPic.transform.DOScale(1f, 0.2f));
                // Runs after both 0.2 s scale steps, about 0.4 s after opening.
                popSeq.AppendCallback(() => {
                    isScale = false;
                    getTimer = 0;
                    this.gameObject.SetActive(false);
                });
            }

        }

    }
    /// <summary>
    /// Opens the box at once, without waiting for the timer, using the same steps as Update.
    /// </summary>
    public void CreateBall()
    {
        if (isCreate)
        {
            return;
        }
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Openbox, false);
        ballImage.SetActive(false);
        EffectItem eItem = EffectPool._instance.CreateOne(transform.position, 4);
        eItem.transform.parent = transform;
        eItem.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
        eItem.GetComponent<ParticleSystem>().Play();
        isCreate = true;
        GameObject ball = Instantiate(MergeLayer._instance.ball, transform.parent);
        DragOnPic ballPic = ball.GetComponent<DragOnPic>();
        ball.transform.localPosition = Vector3.zero;
        ballPic.id = AppData.Instance.MaxBallLv / 2 == 0 ? 1 : AppData.Instance.MaxBallLv / 2 ;
        ballPic.Refresh();
        AppData.Instance.ballLv[_index] = ballPic.id;
        if (!isScale)
        {
            isScale = true;
            Sequence popSeq = DOTween.Sequence();
            popSeq.Append(ballPic.transform.DOScale(1.5f, 0.2f));
            popSeq.Append(ballPic.transform.DOScale(1f, 0.2f));
            popSeq.AppendCallback(() => {
                isScale = false;
                getTimer = 0;
                this.gameObject.SetActive(false);
            });
        }
    }
}
