using UnityEngine;

/// <summary>
/// Target mark.
/// マークの描画のクラス.
/// </summary>
public class TargetMark : MonoBehaviour
{
    // オブジェクトのTransformのキャッシュ用.
    private Transform thisTransform;
    
    // 表示時間.
    public float offTime;
    
    // 時間.
    private float remainingTime;
    
    // 打ち抜くターゲットのTransform.
    private Transform targetTransform;
    
    // 補正の位置.
    private Vector3 correctionPos;
    
    // スクリーン上の位置.
    private Vector3 screenPos;

    // スクリーンの高さ.
    private float screenH;
    
    // 画面比率.
    private float ratioWH;
    
    // 座標系の中心点をsettingから求めたもの(ズレの修正).
    private float shiftW, shiftH;
    
    // クリップネーム markClipを設定.
    private readonly string markClip = "gMissile_targetMark";


    // Awake.
    private void Awake()
    {
        // トランスフォームのキャッシュ.
        thisTransform = transform;
    }


    // 最初のフレームの前.
    private void Start()
    {
        // 一時的に表示時間を設定.
        remainingTime = offTime;
        
        // 座標系の中心点をsettingから求めたもの(ズレの修正).
        shiftW = ProjectDataControl.shiftW;
        // These screen values are copied once in Start, so later changes in ProjectDataControl are
        // not picked up; every placement in Update maps through them.
        shiftH = ProjectDataControl.shiftH;
        
        // スクリーンの高さ.
        screenH = ProjectDataControl.screenH;
        
        // 画面比率.
        ratioWH = ProjectDataControl.ratioWH;

        // アニメーションを設定.
        gameObject.animation[markClip].wrapMode = WrapMode.Once;
    }

    
    // update.
    private void Update()
    {
        // 何か打ち抜くターゲットが来た場合.
        if (targetTransform != null)
        {
            // スクリーン上の敵機の位置.
            screenPos = Camera.main.WorldToScreenPoint(targetTransform.position + correctionPos);

            // 敵機がカメラの画角に入っているか.
            if (screenPos.z > 0)
            {
                // 位置修正.
                thisTransform.localPosition = new Vector3((screenPos.x - shiftW) * ratioWH, (screenPos.y - shiftH) * screenH, 0);
            }

            // 画角に入っていない場合.
            else
            {
                // Behind the camera the mark is parked at x = -2000 rather than hidden, so the
                // display countdown below keeps running. remainingTime is reset before the mark is
                // switched off, so the next activation gets the full offTime.
                thisTransform.localPosition = new Vector3(-2000, 0, 0);
            }

            // 一時的な時間が0未満になったら.
            if ((remainingTime -= Time.deltaTime) < 0)
            {
                // 表示時間を設定.
                remainingTime = offTime;

                // マークを非表示に.
                gameObject.SetActive(false);
            }
        }

        else
        {
            // 表示時間を設定.
            remainingTime = offTime;

            // マークを非表示に.
            gameObject.SetActive(false);
        }
    }


    // ターゲットを設定する.
    private void GetTargetTransform(Transform _target)
    {
        // 引数のトランスフォームを設定.
        targetTransform = _target;

        // 敵Aの場合.
        if (targetTransform.transform.name == "EnemyA(Clone)")
        {
            // 上方向に補正.
            correctionPos = new Vector3(0, 3.5f, 0);
        }
        
        // 敵Bの場合.
        else if (targetTransform.transform.name == "EnemyB(Clone)")
        {
            // 上方向に補正.
            correctionPos = new Vector3(0, 1, 0);
        }
        
        // その他の場合.
        else
        {
            // 補正無し.
            correctionPos = new Vector3(0, 0, 0);
        }
        
        // マークの回転.
        thisTransform.localRotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        
        // クリップ再生.
        gameObject.animation.Play(markClip);
    }
}
