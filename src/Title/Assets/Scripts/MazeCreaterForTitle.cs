/*
 * Builds a random maze of wall objects on a ground block and rebuilds it repeatedly. Update
 * triggers a rebuild every 3 seconds and calls GenerateMaze each frame. GenerateMaze is a state
 * machine: it shrinks the walls away over 0.5 seconds, waits 0.5 seconds, carves a new grid with a
 * recursive depth-first dig and instantiates it, then grows the walls back over 0.5 seconds. The
 * dig marks its first dead end as the goal, and that goal cell becomes the start of the next dig.
 * Wall and goal objects are parented to the ground.
 */
using UnityEngine;

public class MazeCreaterForTitle : MonoBehaviour
{
    //生成状態
    private enum GEN_STATE
    {
        WAIT,           //待機
        PREPARE,        //準備開始
        DISSAPEAR,      //消える
        REGENERATE,     //生成開始
        VISIBLE,        //現れる
    }

    /// <summary>
    /// Grid of cell codes indexed [y, x]. Cells reached by the dig lie on odd coordinates, and the
    /// cells between them are opened as passages.
    /// </summary>
    private class MazeData
    {
        public const int MAZE_NONE = 0;
        public const int MAZE_WALL = 1;
        public const int MAZE_KINEMATIC_WALL = 2;
        public int[,] maze;
        private int wid;
        private int heig;

        public MazeData(int width, int height)
        {
            wid = width;
            heig = height;
            maze = new int[heig, wid];
        }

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

        //指定された座標が範囲外か調べる
        public bool IsOutOfRange(int x, int y)
        {
            bool isOut = false;
            // Valid coordinates run from 0 to width-1 and from 0 to height-1; for example, with 23
            // columns both x = 23 and x = -1 are out.
            if (x >= wid || x < 0 || y >= heig || y < 0)
            {
                isOut = true;
            }
            return isOut;
        }

        /// <summary>
        /// Resets every cell to a wall before a dig. In the square grid Start creates, the outer
        /// ring becomes kinematic walls. The dig only enters MAZE_WALL cells, so it never carves
        /// through that ring.
        /// </summary>
        public void InitializeMaze()
        {
            int[] DIR_X = { 0, 1, 0, -1 };
            int[] DIR_Y = { 1, 0, -1, 0 };
            int DIR_NUM = 4;

            for (int y = 0; y < heig; y++)
            {
                for (int x = 0; x < wid; x++)
                {
                    maze[y, x] = MAZE_WALL;

                    for (int d = 0; d < DIR_NUM; d++)
                    {
                        if (IsOutOfRange(y + DIR_X[d], x + DIR_Y[d]))
                        {
                            maze[y, x] = MAZE_KINEMATIC_WALL;
                        }
                    }
                }
            }
        }
    }

    private const float WALL_POS_Y = 0.5f;
    /// <summary>
    /// Full y scale of a wall; the fade animations multiply it by alpha.
    /// </summary>
    private const float WALL_HEIGHT = 1.0f;

    [SerializeField]
    private GameObject wall;
    [SerializeField]
    private GameObject ground;
    [SerializeField]
    private GameObject kinematicWall;
    [SerializeField]
    private GameObject goal;

    private GameObject gameGround;
    private GameObject gameGoalObj;
    private MazeData maze;
    /// <summary>
    /// One slot per grid cell in row-major order (index width*y + x); open cells hold null.
    /// </summary>
    private GameObject[] walls;

    /// <summary>
    /// Sized 2*width + 2*height, which is 92 for a 23 by 23 grid and covers its 88 edge cells.
    /// </summary>
    private int kinematWallAmount;
    private GameObject[] kinematicWalls;

    private System.Random rnd = new System.Random();

    /// <summary>
    /// Set once the dig has fixed goalPos; CreateMazeObject clears it so the next dig picks a new
    /// goal.
    /// </summary>
    private bool isGoal;
    private Vector2 goalPos;
    private Vector2 startPos;

    /// <summary>
    /// Phase of the rebuild cycle advanced by GenerateMaze. destTimeCount times the current phase,
    /// while timeCount times the 3-second rebuild interval in Update.
    /// </summary>
    private GEN_STATE destroyState;
    private float destTimeCount;
    private float timeCount;
    private const float REG_TIME = 3.0f;
    void Start()
    {
        maze = new MazeData(23, 23);
        walls = new GameObject[maze.m_Width * maze.m_Heig];
        kinematWallAmount = maze.m_Width * 2 + maze.m_Heig * 2;
        kinematicWalls = new GameObject[kinematWallAmount];
        goalPos = Vector2.zero;
        // Starting in REGENERATE makes the first maze appear after 0.5 seconds, with no disappear
        // phase.
        destroyState = GEN_STATE.REGENERATE;
        ScoreCounter.InitScore();
        InitStartPos();
        SetGround();

        // This call only advances the REGENERATE timer; Update keeps driving the state machine
        // afterwards.
        GenerateMaze();
    }

    public void InitStartPos()
    {
        startPos = Vector2.zero;
        // Picks a random odd coordinate. Range(1, 12) yields 1 to 11 for a size of 23, so the
        // result 2k - 1 runs from 1 to 21; for example, k = 3 gives 5.
        int x = UnityEngine.Random.Range(1, maze.m_Width / 2 + 1) * 2 + 1 - 2;
        int y = UnityEngine.Random.Range(1, maze.m_Heig / 2 + 1) * 2 + 1 - 2;
        startPos.Set(x, y);
    }

    void GenerateMaze()
    {
        float alpha = 0;
        Vector3 sc = Vector3.zero;
        switch (destroyState)
        {
            // Idle between rebuilds; only RegenerateMaze moves out of this state.
            case GEN_STATE.WAIT:
                destTimeCount = 0;
                break;
            case GEN_STATE.PREPARE:
                destroyState = GEN_STATE.DISSAPEAR;
                break;
            case GEN_STATE.DISSAPEAR:
                destTimeCount += Time.deltaTime;
                // The height fraction falls linearly from 1 to 0 over 0.5 seconds, so at 0.25
                // seconds the walls are half height.
                alpha = 1 - (destTimeCount / 0.5f);
                if (destTimeCount >= 0.5f)
                {
                    alpha = 0;
                    destroyState = GEN_STATE.REGENERATE;
                    destTimeCount = 0;
                    // Only plain walls are destroyed here. Kinematic walls and the goal remain
                    // until REGENERATE replaces them.
                    for(int i = 0; i < maze.m_Width * maze.m_Heig; i++)
                    {
                        Destroy(walls[i]);
                    }
                }

                // Scales only the y axis so walls shrink in height; null entries are open cells
                // and are skipped.
                for (int i = 0; i < maze.m_Width * maze.m_Heig; i++)
                {
                    if (walls[i] != null)
                    {
                        sc = walls[i].transform.localScale;
                        sc.y = WALL_HEIGHT * alpha;
                        walls[i].transform.localScale = sc;
                    }
                }
                break;
            case GEN_STATE.REGENERATE:
                destTimeCount += Time.deltaTime;
                // Half a second after the old walls go, the new grid is dug and built.
                if (destTimeCount >= 0.5f)
                {
                    //床を元の状態に回転
                    Quaternion tempRot = gameGround.transform.rotation;
                    // New objects are instantiated at world grid positions and then parented, so
                    // the ground must be unrotated for them to line up. Restoring tempRot
                    // afterwards carries them along with it.
                    gameGround.transform.rotation = Quaternion.Euler(Vector3.zero);

                    Destroy(gameGoalObj);
                    for (int i = 0; i < kinematWallAmount; i++)
                    {
                        Destroy(kinematicWalls[i]);
                    }

                    // Digs from startPos, which after the first maze is the previous goal.
                    Generate((int)startPos.x, (int)startPos.y);

                    //回転を元に戻す
                    gameGround.transform.rotation = tempRot;
                    destroyState = GEN_STATE.VISIBLE;
                    destTimeCount = 0;
                }

                break;
            case GEN_STATE.VISIBLE:
                destTimeCount += Time.deltaTime;
                // The height fraction rises from 0 to 1 over 0.5 seconds, mirroring DISSAPEAR.
                alpha = (destTimeCount / 0.5f);
                if (destTimeCount >= 0.5f)
                {
                    alpha = 1;
                    destroyState = GEN_STATE.WAIT;
                    destTimeCount = 0;
                    if (GameSystem.state != GAME_STATE.INTRO)
                    {
                        GameSystem.state = GAME_STATE.GAME;
                    }
                }
                for (int i = 0; i < maze.m_Width * maze.m_Heig; i++)
                {
                    if (walls[i] != null)
                    {
                        sc = walls[i].transform.localScale;
                        sc.y = WALL_HEIGHT * alpha;
                        walls[i].transform.localScale = sc;
                    }
                }
                break;
        }
    }

    void SetGround()
    {
        Vector3 pos = Vector3.zero;
        Vector3 sca = Vector3.zero;
        float wallWid, wallHeig, gWid, gHeig, posX, posZ;
        wallWid = wall.transform.localScale.x;
        wallHeig = wall.transform.localScale.z;
        gWid = maze.m_Width * wallWid;
        gHeig = maze.m_Heig * wallHeig;
        // The ground spans the grid and is centred on it, since wall centres sit at multiples of
        // the wall scale. With scale 1 and 23 columns, the width is 23 and the centre x is 11.5 -
        // 0.5 = 11.
        posX = gWid / 2.0f - wallWid / 2.0f;
        posZ = gHeig / 2.0f - wallHeig / 2.0f;
        pos.Set(posX, -0.5f, posZ);
        sca.Set(gWid, 1.0f, gHeig);
        gameGround = (GameObject)Instantiate(ground, pos, Quaternion.identity);
        gameGround.transform.localScale = sca;
    }

    void Generate(int x, int y)
    {
        // The grid is reset to walls, then carved, then turned into objects. CreateMazeObject
        // reads the goalPos set during the carve, so this order is required.
        maze.InitializeMaze();
        StartDig(x, y);
        CreateMazeObject();
    }

    //迷路のオブジェクトの生成
    void CreateMazeObject()
    {
        Vector3 pos = Vector3.zero;
        int count = 0;
        for (int i = 0; i < maze.m_Heig; i++)
        {
            for (int j = 0; j < maze.m_Width; j++)
            {
                // Rows map to z and columns to x, each step one wall scale apart.
                pos.Set(j * wall.transform.localScale.x, 0, i * wall.transform.localScale.z);
                switch (maze.maze[i, j])
                {
                    case MazeData.MAZE_NONE:
                        // Open cells store null so the scaling loops skip them.
                        walls[maze.m_Width * i + j] = null;
                        break;
                    case MazeData.MAZE_WALL:
                        walls[maze.m_Width * i + j] = (GameObject)Instantiate(wall, pos, Quaternion.identity);
                        break;

                    case MazeData.MAZE_KINEMATIC_WALL:
                        GameObject KineWall = (GameObject)Instantiate(kinematicWall, pos, Quaternion.identity);
                        // Kinematic walls are set to full height at once and are not stored in
                        // walls, so the fade animations never scale them.
                        KineWall.transform.parent = gameGround.transform;
                        Vector3 local = KineWall.transform.localScale;
                        local.y = WALL_HEIGHT;
                        KineWall.transform.localScale = local;
                        // count fills kinematicWalls in scan order; the REGENERATE loop destroys
                        // all kinematWallAmount slots.
                        kinematicWalls[count] = KineWall;
                        count++;
                        break;
                }

                if (walls[maze.m_Width * i + j] != null)
                {
                    walls[maze.m_Width * i + j].transform.parent = gameGround.transform;
                }
            }
        }

        pos.Set(goalPos.x * wall.transform.localScale.x, 0.5f + 0.01f, goalPos.y * wall.transform.localScale.z);
        gameGoalObj = (GameObject)Instantiate(goal, pos, Quaternion.identity);
        gameGoalObj.transform.parent = gameGround.transform;
        gameGoalObj.GetComponent<Goal>().Init();
        // Cleared so the next StartDig records a fresh goal.
        isGoal = false;

        //スタート位置の変更
        startPos = goalPos;
    }

    //次に進む方向をランダムで生成
    private int[] GenerateRandDir()
    {
        //4方向分用意
        int[] dirs = { 0, 1, 2, 3 };
        // This is a Fisher–Yates shuffle. Each pass swaps a random element from the first length+1
        // into position length; the first pass draws from all 4 and puts the pick last.
        int length = dirs.Length;
        while (length > 1)
        {
            length--;
            int chosenValueIdx = rnd.Next(length + 1);
            int chosenValue = dirs[chosenValueIdx];
            dirs[chosenValueIdx] = dirs[length];
            dirs[length] = chosenValue;
        }
        return dirs;
    }

    void StartDig(int x, int y)
    {
        int[] dirs = GenerateRandDir();
        // Depth-first carve: marks this cell open, then tries the four directions in random order.
        // Into any cell two steps away that is still MAZE_WALL, it opens the wall between and
        // recurses. Recursion can reach 121 levels on a 23 by 23 grid.
        maze.maze[y, x] = MazeData.MAZE_NONE;
        for (int i = 0; i < dirs.Length; i++)
        {
            // Direction 0 moves to y - 2, 1 to x + 2, 2 to y + 2 and 3 to x - 2. Targets that are
            // out of range, open or kinematic walls are skipped.
            switch (dirs[i])
            {
                case 0:
                    if (!maze.IsOutOfRange(x, y - 2))
                    {
                        if (maze.maze[y - 2, x] == MazeData.MAZE_WALL)
                        {
                            maze.maze[y - 1, x] = MazeData.MAZE_NONE;
                            StartDig(x, y - 2);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                    break;
                case 1:
                    if (!maze.IsOutOfRange(x + 2, y))
                    {
                        if (maze.maze[y, x + 2] == MazeData.MAZE_WALL)
                        {
                            maze.maze[y, x + 1] = MazeData.MAZE_NONE;
                            StartDig(x + 2, y);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                    break;
                case 2:
                    if (!maze.IsOutOfRange(x, y + 2))
                    {
                        if (maze.maze[y + 2, x] == MazeData.MAZE_WALL)
                        {
                            maze.maze[y + 1, x] = MazeData.MAZE_NONE;
                            StartDig(x, y + 2);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                    break;
                case 3:
                    if (!maze.IsOutOfRange(x - 2, y))
                    {
                        if (maze.maze[y, x - 2] == MazeData.MAZE_WALL)
                        {
                            maze.maze[y, x - 1] = MazeData.MAZE_NONE;
                            StartDig(x - 2, y);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                    break;
            }
        }

        // The first cell whose directions are all exhausted, at the end of the first corridor,
        // becomes the goal; isGoal stops later returns from moving it.
        if (!isGoal)
        {
            goalPos.Set(x, y);
            isGoal = true;
        }
    }

    public void RegenerateMaze()
    {
        // Takes effect on the next GenerateMaze call; calling it mid-cycle restarts the cycle from
        // PREPARE.
        destroyState = GEN_STATE.PREPARE;
    }

    void Update()
    {
        // Counts toward the 3-second interval separately from the animation timer, so about 1.5
        // seconds of each cycle is animation.
        timeCount += Time.deltaTime;
        if(timeCount >= REG_TIME)
        {
            timeCount = 0.0f;
            RegenerateMaze();
        }
        GenerateMaze();
    }
}
