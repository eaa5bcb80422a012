using UnityEngine;

/// <summary>
/// Radar control.
/// レーダー描画用のクラス.
/// </summary>
public class RadarControl : MonoBehaviour
{
    // オブジェクトのTransformのキャッシュ用.
    private Transform thisTransform;
    
    // ゲームマネージャー.
    public GameObject gameManager;
    
    // エフェクトのアフィアー.
    public GameObject effectAffear;
    
    // プレイヤーのトランスフォーム.
    public Transform playerTransform;
    
    // 度数の表示用ラベル.
    public UILabel degreeCompass;
    
    // 敵Aのマーク.
    public GameObject enemyAMark;
    
    // 敵Bのマーク.
    public GameObject enemyBMark;
    
    // リロードマーク.
    public GameObject reloadMark;
    
    // レーダーにマークが表示されているかどうかの判定.
    private bool enemyOnRadar;
    
    // マーク更新を行うための時間間隔.
    public float intervalTime = 1.0f;


    // Awake.
    private void Awake()
    {
        // トランスフォームのキャッシュ.
        thisTransform = transform;

        // 一定間隔で敵のマーク描画関数を呼ぶ.
        InvokeRepeating("CreateMark", 3, intervalTime);
        
        // 初期化.
        if( ProjectDataControl.currentStageNum == 10 )
        {
            // 時間差でボスの位置を描画.
            Invoke("StageBoss", 3);
        }
        
        else
        {
            // ボスのマークを消す.
            Destroy( gameObject.transform.FindChild("markBoss").gameObject );
        }
        
        // レーダーにマークが無いのでアフィアーを消す.
        effectAffear.SetActive(false);
    }


    // 回転を固定.
    private void LateUpdate()
    {
        // 敵機のマーク.
        thisTransform.localRotation = Quaternion.Euler(0, 0, playerTransform.transform.eulerAngles.y);
        
        // 度数の表示.
        degreeCompass.text = playerTransform.transform.eulerAngles.y.ToString();
    }


    // 敵機のマーキング関数.
    private void CreateMark()
    {
        // シーン上にあるEnemyの検索.
        GameObject[] objEnemys = GameObject.FindGameObjectsWithTag("Enemy");
        
        // レーダーにマークが表示されているかの判定.初期化.
        enemyOnRadar = false;

        // 敵機を見つけるものがない場合.
        if (objEnemys.Length == 0)
        {
            // 練習モードでなく、開始から30秒を超えている場合.
            if (!ProjectDataControl.practiceMode && Time.timeSinceLevelLoad > 30.0f)
            {
                // 新しい敵を出現させるメッセージを送る.
                gameManager.SendMessage("CreateEnemyZero");
            }
        }

        // 目標の対象が見つかる場合.
        else
        {
            // 敵機をレーダーに描画する.
            for (int i = 0; i < objEnemys.Length; i++)
            {
                // playerTransfromと敵機までの方角.
                Vector3 pos = objEnemys[i].transform.position - playerTransform.position;

                // プレイヤー機から120m以内の敵機であれば表示.
                if (pos.sqrMagnitude < 14000.0f)
                {
                    // レーダーにマークが表示されているかの判定.
                    enemyOnRadar = true;
                    
                    // 敵Aの場合.
                    if (objEnemys[i].name == "EnemyA(Clone)" || objEnemys[i].name == "EnemyD(Clone)")
                    {
                        // クローン生成.
                        if (objEnemys[i])
                        {
                            // enemyAMarkを生成.
                            GameObject obj = Instantiate(enemyAMark, enemyAMark.transform.position, enemyAMark.transform.rotation) as GameObject;
                            
                            // 親の場所をthisTransformに設定.
                            obj.transform.parent = thisTransform;
                            
                            // ローカルでのサイズを設定.
                            obj.transform.localScale = Vector3.one;
                            
                            // ローカルでの位置を設定.
                            obj.transform.localPosition = new Vector3(pos.x * 0.72f, pos.z * 0.72f, 0);
                            
                            // 生成したオブジェクトを2秒後に削除.
                            Destroy(obj, 2.0f);
                        }
                    }

                    // 敵Bの場合.
                    else
                    {
                        // クローン生成.
                        if (objEnemys[i])
                        {
                            // enemyBMarkを生成.
                            GameObject obj = Instantiate(enemyBMark, enemyBMark.transform.position, enemyBMark.transform.rotation) as GameObject;
                            
                            // 親の場所をthisTransformに設定.
                            obj.transform.parent = thisTransform;
                            
                            // ローカルでのサイズを設定.
                            obj.transform.localScale = Vector3.one;
                            
                            // ローカルでの位置を設定.
                            obj.transform.localPosition = new Vector3(pos.x * 0.72f, pos.z * 0.72f, 0);
                            
                            // 生成したオブジェクトを2秒後に削除.
                            Destroy(obj, 2.0f);
                        }
                    }
                }
            }
        }
        
        // なんらかの敵機がマーキングされていた.
        effectAffear.SetActive(enemyOnRadar);
        
        // シーン上にあるReloadの検索.
        GameObject[] objReloads = GameObject.FindGameObjectsWithTag("Reload");
        
        // 最大数分実行する.
        for (int i = 0; i < objReloads.Length; i++)
        {
            // objReloadsに何かが入っていたら.
            if (objReloads != null)
            {
                // レーダーにマーキングする.
                Vector3 pos = objReloads[i].transform.position - playerTransform.position;
                
                // リロードマークのクローン.
                GameObject obj = Instantiate(reloadMark, reloadMark.transform.position, reloadMark.transform.rotation) as GameObject;

                // yが0の場合.
                if (objReloads[i].transform.position.y == 0)
                {
                    // tween scaleをオンにする.
                    obj.transform.GetComponent<TweenScale>().enabled = true;
                }

                // 親の場所をthisTransformに設定.
                obj.transform.parent = thisTransform;
                
                // ローカルでのサイズを設定.
                obj.transform.localScale = Vector3.one;

                // 範囲外に存在するプレイヤー機のアロウの見方がわかるようにするための円を非表示にしておく.
                obj.transform.FindChild("OutRange").transform.localScale = Vector3.zero;
                
                // ローカルでの位置を設定.
                obj.transform.localPosition = new Vector3(pos.x * 0.72f, pos.z * 0.72f, 0);

                // プレイヤー機から120m以上離れたオブジェクトの場合.
                if (pos.sqrMagnitude > 14000.0f)
                {
                    // 82mに設定.
                    obj.transform.localPosition = obj.transform.localPosition.normalized * 82.0f;

                    // 範囲外に存在するプレイヤー機のアロウの見方がわかるようにするための円を表示.
                    obj.transform.FindChild("OutRange").transform.localScale = Vector3.one;
                }

                // 生成したオブジェクトを次のマーキングまでに削除.
                Destroy(obj, intervalTime);
            }
        }
    }
    
    
    // ステージ10(ボス戦)の場合の関数.
    private void StageBoss()
    {
        // markBossマーク.
        gameObject.transform.FindChild("markBoss").gameObject.SetActive(true);
    }
}
