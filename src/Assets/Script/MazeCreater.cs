/*
 * Builds a grid maze, places it as child objects of a ground object, and animates each rebuild.
 * Start sizes the grid from Modes.mode, spawns the ball on a random odd cell, lays the ground and
 * calls GenerateMaze. Update then calls GenerateMaze every frame to step a state machine: PREPARE
 * and DISSAPEAR shrink the walls while lifting the ball, REGENERATE rebuilds the grid, and VISIBLE
 * grows the walls, releases the ball and sets GameSystem.state back to GAME. RegenerateMaze,
 * called by GameSystem on a goal, starts this cycle and adds time.
 */
using UnityEngine;

public class MazeCreater : MonoBehaviour
{
    /// <summary>
    /// Number of wall prefabs a colour index is drawn from; the int Random.Range excludes its upper
    /// bound, giving indices 0 to 3.
    /// </summary>
    private const int WALL_AMOUNT = 4;
    private const float WALL_POS_Y = 0.5f;
    private const float WALL_HEIGHT = 1;

    private int wallColor;

    /// <summary>
    /// データ配列の値でMazeDataにこれらを渡す
    /// ０：何もない（通路）
    /// １：削れる壁
    /// ２：削れない壁
    /// </summary>

    [SerializeField]
    GameObject[] wall;
    [SerializeField]
    GameObject kinematicWall;
    [SerializeField]
    GameObject ground;
    [SerializeField]
    GameObject goal;
    [SerializeField]
    GameObject ball;

    GameObject gameGround;
    GameObject gameGoalObj;
    GameObject gameBall;
    Rigidbody ballRigid;

    MazeData maze;

    GameObject[] walls;

    int kinematWallAmount;
    GameObject[] kinematicWalls;

    System.Random rnd = new System.Random();

    bool isGoal;

    //ゴールにした座標（スタートにも転用）
    Vector2 goalPos;
    Vector2 startPos;

    enum GEN_STATE
    {
        WAIT,
        PREPARE,
        DISSAPEAR,
        REGENERATE,
        VISIBLE,
    }

    //状態の切り分け用
    private GEN_STATE destroyState;

    //時間カウント用
    private float destTimeCount;

    //これは演出用、ボールが下にして見えなくする処理用にステージの大きさ用
    Vector3 ballPos;
    float toHeight;

    float BALL_Y;

	// Use this for initialization
	void Start ()
    {
        if(Modes.mode == 0)
        {
            //迷路作成
            maze = new MazeData(23, 23);
        }
        else
        {
            //迷路作成
            maze = new MazeData(31, 31);
        }

        // One slot per grid cell, indexed width * h + w. Passage cells hold null.
        walls = new GameObject[maze.m_Width * maze.m_Heig];
        //追加でデータをいれるから、ちょっと多めに作っている
        kinematWallAmount = maze.m_Width * 2 + maze.m_Heig * 2;
        kinematicWalls = new GameObject[kinematWallAmount];

        goalPos = Vector2.zero;
        //取れる壁で迷路を作るから、変数作成時に
        //迷路は消え去った状態にしておく
        destroyState = GEN_STATE.REGENERATE;

        //スコアのリセット
        ScoreCounter.InitScore();
        //スタート地点
        InitStartPos();

        // SetGround must run before GenerateMaze, because REGENERATE reads and restores
        // gameGround's rotation and parents every piece to it.
        SetGround();
        // The state starts as REGENERATE and InitStartPos has set destTimeCount to float.MaxValue,
        // so this first call passes the 0.5 s check at once and builds the first maze without a
        // wait.
        GenerateMaze();

        wallColor = Random.Range(0, WALL_AMOUNT);
	}

    /// <summary>
    /// ボールを初期位置に配置する
    /// </summary>
    public void InitStartPos()
    {
        startPos = Vector2.zero;
        //座標の入れ物
        Vector3 pos = Vector3.zero;

        // k runs from 1 to width / 2, so x = 2k − 1 is always odd and inside the border. For width
        // 23, x is one of 1, 3, …, 21. Digging moves two cells at a time, so an odd start keeps
        // every passage cell on odd coordinates.
        int x = Random.Range(1, maze.m_Width / 2 + 1) * 2 + 1 - 2;
        int z = Random.Range(1, maze.m_Heig / 2 + 1) * 2 + 1 - 2;

        startPos.Set(x, z);

        // Grid cell (x, z) maps to world (x * scale.x, z * scale.z) using the unbreakable wall
        // prefab's footprint. The ball starts 3 units up.
        pos.Set(x * kinematicWall.transform.localScale.x, 3f, z * kinematicWall.transform.localScale.z);

        gameBall = Instantiate(ball, pos, Quaternion.identity) as GameObject;
        ballRigid = gameBall.GetComponent<Rigidbody>();

        //スタートからすぐにリジェネレートしないように巨大に設定
        destTimeCount = float.MaxValue;
    }

    /// <summary>
    /// 迷路の生成を行う関数
    /// </summary>
    private void GenerateMaze()
    {
        float alp = 0;
        Vector3 size = Vector3.zero;
        switch (destroyState)
        {
            //何もしません
            case GEN_STATE.WAIT:
                //カウントを戻す
                destTimeCount = 0;
                // Idle state: destTimeCount is held at 0 so the next animation starts timing from
                // zero.
                break;
            //新しいステージ作成前の演出用・ボール的な
            case GEN_STATE.PREPARE:
                // Records the ball's position. toHeight is how far it must rise to reach y = 3;
                // from y 0.5 it rises 2.5.
                ballPos = gameBall.transform.position;
                toHeight = 3f - ballPos.y;
                BALL_Y = ballPos.y;
                this.destroyState = GEN_STATE.DISSAPEAR;
                // The colour is picked here, before the rebuild, so the next maze's breakable
                // walls use the new prefab.
                wallColor = Random.Range(0, WALL_AMOUNT);
                break;
            //ステージが見えなくなっていく演出
            case GEN_STATE.DISSAPEAR:

                //秒数測ってから割り算
                destTimeCount += Time.deltaTime;
                // alp falls from 1 to 0 over 0.5 s and drives both wall height and ball lift. At
                // 0.25 s the walls are at half height and the ball is halfway to y 3.
                alp = 1 - (destTimeCount / 0.5f);

                if (destTimeCount >= 0.5f)
                {
                    alp = 0;
                    //一定画面の透過度が行くとき
                    this.destroyState = GEN_STATE.REGENERATE;

                    destTimeCount = 0;

                    //なくなったから壁を削除
                    for(int i = 0; i < maze.m_Width * maze.m_Heig; i++)
                    {
                        // Breakable walls are destroyed only once they are fully flattened.
                        Destroy(walls[i]);
                    }
                }
                //ボールの高さを変える
                ballPos.y = BALL_Y + (toHeight - (alp * toHeight));
                gameBall.transform.position = ballPos;


                for (int i = 0; i < maze.m_Width * maze.m_Heig; i++)
                {
                    if(walls[i] != null)
                    {
                        size = walls[i].transform.localScale;
                        size.y = WALL_HEIGHT * alp;
                        walls[i].transform.localScale = size;
                    }
                }
                break;

            //見えなくなったから、迷路を生成する処理
            case GEN_STATE.REGENERATE:
                // The stage stays empty for another 0.5 s before it is rebuilt.
                destTimeCount += Time.deltaTime;
                if (destTimeCount >= 0.5f)
                {
                    //迷路の生成
                    Quaternion rot = gameGround.transform.rotation;

                    // The ground's rotation is zeroed while new pieces are placed at world
                    // positions and parented to it, then restored. This way the new maze takes on
                    // whatever rotation the ground had.
                    gameGround.transform.rotation = Quaternion.Euler(Vector3.zero);

                    //前回のゴールを削除
                    Destroy(gameGoalObj);
                    for(int i = 0; i < kinematWallAmount; i++)
                    {
                        Destroy(kinematicWalls[i]);
                    }

                    //迷路生成
                    Generate((int)startPos.x, (int)startPos.y);
                    //地面の傾きの状態を復元
                    gameGround.transform.rotation = rot;

                    this.destroyState = GEN_STATE.VISIBLE;
                    destTimeCount = 0;
                }
                break;

            //ステージが見えていく演出
            case GEN_STATE.VISIBLE:
                destTimeCount += Time.deltaTime;

                //秒数測ってから割り算
                alp = destTimeCount / 0.5f;

                // When fully grown, the ball's Rigidbody stops being kinematic so it falls onto
                // the new maze.
                if (destTimeCount >= 0.5f)
                {
                    alp = 1;
                    //一定画面の透過度が行くとき
                    this.destroyState = GEN_STATE.WAIT;
                    destTimeCount = 0;
                    // The phase returns to GAME except during the opening intro, whose countdown
                    // sets GAME itself.
                    if(GameSystem.state != GAME_STATE.INTRO)
                    {
                        //ゲームモードの状態変更
                        GameSystem.state = GAME_STATE.GAME;
                    }
                    ballRigid.isKinematic = false;
                    
                }

                for (int i = 0; i < maze.m_Width * maze.m_Heig; i++)
                {
                    if (walls[i] != null)
                    {
                        size = walls[i].transform.localScale;
                        size.y = WALL_HEIGHT * alp;
                        walls[i].transform.localScale = size;
                    }
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 地面に関する設定を行います
    /// </summary>
    void SetGround()
    {
        //地面に透明な壁を配置したいので、その広さを計算
        Vector3 pos = Vector3.zero;
        Vector3 size = Vector3.zero;

        //透明な壁の大きさ
        float kinematicSizeW = kinematicWall.transform.localScale.x;
        float kinematicSizeH = kinematicWall.transform.localScale.z;
        //地面の大きさ
        float sizeW = maze.m_Width * kinematicSizeW;
        float sizeH = maze.m_Heig * kinematicSizeH;

        //大きさのサイズから、引いたときに位置調整してやる
        //迷路の設定だと、左下っこに透明な壁の始まりが設定される
        //地面の大きさから、一つ分透明な壁の大きさを引いて
        //左下っこから始めるようにする
        float difW = sizeW / 2f - kinematicSizeW / 2f;
        float difH = sizeH / 2f - kinematicSizeH / 2f;

        //地面の表示場所を決める
        pos.Set(difW, -0.5f, difH);
        //地面のサイズを決める
        size.Set(sizeW, 1f, sizeH);

        gameGround = Instantiate(ground, pos, Quaternion.identity) as GameObject;
        gameGround.transform.localScale = size;

        Transform camTrans = GameObject.FindGameObjectWithTag("MapCamera").transform;
        Camera camera = camTrans.GetComponent<Camera>();
        Vector3 camPos = pos;
        camPos.y = 15;
        // The map camera sits 15 units above the ground's centre with an orthographic size equal
        // to the grid width. It is parented to the ground, so it follows the ground's transform.
        camera.orthographicSize = maze.m_Width;
        camTrans.position = camPos;
        camTrans.parent = gameGround.transform;
    }


    /// <summary>
    /// 迷路をデータから作る前の用意
    /// </summary>
    /// <param name="x">棒倒し法で始める場所のX</param>
    /// <param name="y">棒倒し法で始める場所のY</param>
    void Generate(int x, int y)
    {
        // The order matters: every cell is reset to wall, StartDig carves passages and records
        // goalPos, and only then are the objects built from the grid.
        maze.InitializeMaze();
        StartDig(x, y);

        CreateMazeObject();
    }


    /// <summary>
    /// 迷路をゲームに出せるように、オブジェクトを生成する
    /// </summary>
    void CreateMazeObject()
    {
        Vector3 pos = Vector3.zero;

        int count = 0;
        for(int h = 0; h < maze.m_Heig; h++)
        {
            for(int w = 0; w < maze.m_Width; w++)
            {
                //ある座標でのオブジェクトを配置
                pos.Set(w * kinematicWall.transform.localScale.x, 0, h * kinematicWall.transform.localScale.z);
                // The grid is indexed [row h, column w].
                switch(maze.maze[h,w])
                {
                    //通路
                    case MazeData.MAZE_NONE:
                        walls[maze.m_Width * h + w] = null;
                        break;
                    //壊せる壁
                    case MazeData.MAZE_WALL:
                        walls[maze.m_Width * h + w] = Instantiate(wall[wallColor], pos, Quaternion.identity) as GameObject;
                        break;
                    //壊せない壁
                    case MazeData.MAZE_KINEMATIC_WALL:
                        // Unbreakable walls get full height right away, unlike breakable walls,
                        // which VISIBLE grows from zero.
                        GameObject work = Instantiate(kinematicWall, pos, Quaternion.identity) as GameObject;
                        //設定は初めからやっておかないと、ゲームを始める前から見えちゃう
                        //個別に設定
                        work.transform.parent = gameGround.transform;
                        Vector3 workSize = work.transform.localScale;
                        workSize.y = WALL_HEIGHT;
                        work.transform.localScale = workSize;
                        // count ends at the number of border cells, within the kinematicWalls
                        // array.
                        kinematicWalls[count] = work;
                        count++;
                        break;
                    default:
                        break;
                }
                if (walls[maze.m_Width * h + w] != null)
                {
                    walls[maze.m_Width * h + w].transform.parent = gameGround.transform;
                }
            }
        }

        // The goal marker sits on the recorded goal cell at y 0.51, just above the ground's top
        // face.
        pos.Set(goalPos.x * kinematicWall.transform.localScale.x, 0.51f, goalPos.y * kinematicWall.transform.localScale.z);
        //ゴールを配置する。
        gameGoalObj = Instantiate(goal, pos, Quaternion.identity) as GameObject;
        //ゴールを地面と一緒に回転するように地面の子にする
        gameGoalObj.transform.parent = gameGround.transform;
        //追加ゴールの初期化
        gameGoalObj.GetComponent<Goal>().Init();

        // isGoal is cleared for the next dig, and startPos moves to this goal, where the ball will
        // be standing when the next maze is carved.
        isGoal = false;
        //new startの座標（start = goal）
        startPos = goalPos;
    }


    /// <summary>
    /// 棒倒し法
    /// 迷路の生成を開始位置から行う
    /// </summary>
    /// <param name="x">開始位置X</param>
    /// <param name="y">開始位置Y</param>
    void StartDig(int x, int y)
    {
        //迷路の進む方向（順番）をランダムで決める
        int[] randDirections = GenerateRandDir();
        //現在地を0にする
        maze.maze[y, x] = MazeData.MAZE_NONE;

        // Recursive depth-first carving. For each direction, in random order, if the cell two
        // steps away is still breakable wall, the wall between is opened and digging continues
        // from there. Visited cells are already passage and the outer ring is unbreakable, so
        // neither is entered; the range check only guards the array indices.
        for(int i = 0; i < randDirections.Length; i++)
        {
            // 0 is up (y − 2), 1 is right, 2 is down and 3 is left.
            switch (randDirections[i])
            {
                //上方向
                case 0:
                    //掘れる方向は２マス分（掘った先の壁の判定を行う）なので、＋２した値が範囲外か
                    if (maze.IsOutOfRange(x, y - 2) == false)
                    {
                        //掘る方向で1なら迷路作成（1は壊せる壁）
                        if (maze.maze[y - 2, x] == MazeData.MAZE_WALL)
                        {
                            //今の場所から掘る方向までの壁をなくす
                            maze.maze[y - 1, x] = MazeData.MAZE_NONE;
                            StartDig(x, y - 2);
                        }
                    }
                    break;
                //右方向
                case 1:
                    //掘れる方向は２マス分（掘った先の壁の判定を行う）なので、＋２した値が範囲外か
                    if (maze.IsOutOfRange(x + 2, y) == false)
                    {
                        //掘る方向で1なら迷路作成（1は壊せる壁）
                        if (maze.maze[y, x + 2] == MazeData.MAZE_WALL)
                        {
                            //今の場所から掘る方向までの壁をなくす
                            maze.maze[y, x + 1] = MazeData.MAZE_NONE;
                            StartDig(x + 2, y);
                        }
                    }
                    break;
                //下方向
                case 2:
                    //掘れる方向は２マス分（掘った先の壁の判定を行う）なので、＋２した値が範囲外か
                    if (maze.IsOutOfRange(x, y + 2) == false)
                    {
                        //掘る方向で1なら迷路作成（1は壊せる壁）
                        if (maze.maze[y + 2, x] == MazeData.MAZE_WALL)
                        {
                            //今の場所から掘る方向までの壁をなくす
                            maze.maze[y + 1, x] = MazeData.MAZE_NONE;
                            StartDig(x, y + 2);
                        }
                    }
                    break;
                //左方向
                case 3:
                    //掘れる方向は２マス分（掘った先の壁の判定を行う）なので、＋２した値が範囲外か
                    if (maze.IsOutOfRange(x - 2, y) == false)
                    {
                        //掘る方向で1なら迷路作成（1は壊せる壁）
                        if (maze.maze[y, x - 2] == MazeData.MAZE_WALL)
                        {
                            //今の場所から掘る方向までの壁をなくす
                            maze.maze[y, x - 1] = MazeData.MAZE_NONE;
                            StartDig(x - 2, y);
                        }
                    }
                    break;
            }
        }

        // The first call to reach this point is the first dead end the dig finds, where no
        // neighbour was left to carve. That cell becomes the goal, and later calls leave it alone.
        if(isGoal == false)
        {
            //ゴールの座標保存用
            goalPos.Set(x, y);
            isGoal = true;
        }
    }


    /// <summary>
    /// 東西南北をシャッフルする
    /// </summary>
    /// <returns>シャッフルした結果の配列を返す</returns>
    private int[] GenerateRandDir()
    {
        // Fisher–Yates shuffle of the four direction codes.
        int[] arr = new int[4] { 0, 1, 2, 3 };

        //順番をシャッフルする処理
        int n = arr.Length;
        while (n > 1)
        {
            --n;
            // k is drawn from 0 to n inclusive and swapped into position n, which then stays
            // fixed. Example: with n = 3 and k = 1, the array becomes {0, 3, 2, 1}.
            int k = rnd.Next(n + 1);
            int tmp = arr[k];
            arr[k] = arr[n];
            arr[n] = tmp;
        }

        return arr;
    }

    public void RegenerateMaze()
    {
        int time = 0;
        // The next Update's GenerateMaze picks up PREPARE. Mode 0 adds 20 s to the timer and any
        // other mode adds 30 s.
        this.destroyState = GEN_STATE.PREPARE;
        if (Modes.mode == 0)
        {
            //制限時間系チャレンジモードは制限時間増加の設定
            time = 20;
        }
        else
        {
            //制限時間系チャレンジモードは制限時間増加の設定
            time = 30;
        }

        TimeCounter.AddTime(time);
    }

    public void BallStop()
    {
        // A kinematic body ignores forces, so the ball stays where it is.
        ballRigid.isKinematic = true;
    }

	// Update is called once per frame
	void Update ()
    {
        GenerateMaze();
	}




    /// <summary>
    /// Grid of cell codes sized width × height, with a bounds check and a reset that builds the
    /// outer ring of unbreakable wall.
    /// </summary>
    class MazeData
    {
        public const int MAZE_NONE = 0;
        public const int MAZE_WALL = 1;
        public const int MAZE_KINEMATIC_WALL = 2;

        /// <summary>
        /// Indexed [row, column], that is [y, x].
        /// </summary>
        public int[,] maze;

        int wid, heig;

        public MazeData(int width, int height)
        {
            wid = width;
            heig = height;

            maze = new int[heig, wid];
        }


        //迷路情報にかかわることはここで扱うと
        //ほかのスクリプトを使いまわすことができる

        //プロパティ　readonly相当
        public int m_Width
        {
            get { return wid; }
        }
        public int m_Heig
        {
            get { return heig; }
        }

        public void CreateNewData(int width, int height)
        {
            wid = width;
            heig = height;

            maze = new int[heig, wid];
        }

        /// <summary>
        /// 指定した座標が範囲外か調べます
        /// </summary>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <returns></returns>
        public bool IsOutOfRange(int x, int y)
        {
            // True when the point lies off the grid on any side; on a 23-wide grid, (23, 5) and
            // (−1, 5) are both out.
            bool ret = false;

            //それぞれ範囲をオーバーしたらtrue
            if (x >= wid || x < 0 || y >= heig || y < 0)
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// 迷路を初期化する関数です
        /// 外周を壊せない壁として、その内側を壊せる壁に設定しています。
        /// 外周を壊せない壁にすることで迷路の外に脱出するのを防いでいます
        /// </summary>
        public void InitializeMaze()
        {
            //調査すべき場所
            int[] scannerWid = new int[4]
            {
                0,1,0,-1
            };
            int[] scannerHeig = new int[4]
            {
                1,0,-1,0
            };
            int amount = 4;


            //縦
            for (int h = 0; h < heig; h++)
            {
                //横
                for (int w = 0; w < wid; w++)
                {
                    //外周属性を壊せない壁に
                    //それ以外を壊せる壁
                    //にして、迷路生成の関数が不具合なく動く土台を作る
                    //

                    //壊せる壁で初期化
                    maze[h, w] = MAZE_WALL;
                    //外周だけ壊せない壁に変える
                    for(int i = 0; i < amount; i++)
                    {
                        // A cell with any neighbour off the grid lies on the outer ring and
                        // becomes unbreakable. All inner cells stay breakable wall for StartDig to
                        // carve.
                        if(IsOutOfRange(h + scannerWid[i], w + scannerHeig[i]) == true)
                        {
                            maze[h, w] = MAZE_KINEMATIC_WALL;
                        }
                    }
                }
            }
        }
    }

}
