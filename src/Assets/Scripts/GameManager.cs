/*
 * Sets up and runs one level of a maze game in which the player's body grows and shrinks while
 * ghosts roam. Awake copies the chosen level's layout into two 18×12 grids, spawns a dot on every
 * 0 cell and four ghosts, and only then lets the player initialise from the start position set
 * during board setup. Each LateUpdate first handles Escape for pause or resume, and otherwise
 * drops a random power-up about every 10 seconds and a golden dot about every 15 seconds, up to
 * four, onto cells the second grid marks free. The public static members act on the same static
 * state and assume Awake has run, which is why OnDestroy empties the static lists and counts
 * before another scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Levels;
using Assets.Scripts.mde;
using UnityEngine;
using Assets.Scripts.ui;
using Random = UnityEngine.Random;

namespace Assets.Scripts
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Level number set in the Inspector; Awake copies it into the static Level and into
        /// User.Level, and InitBoard loads a layout only for 1 to 10.
        /// </summary>
        public int CurrentLevel;
        public static int Level;

        /// <summary>
        /// Starts above its 10-second threshold, so the first power-up appears on the first
        /// LateUpdate with a positive frame time rather than after a 10-second wait.
        /// </summary>
        private float _powerUpTimer = 10f;
        /// <summary>
        /// Starts above its 15-second threshold for the same reason: the first golden dot is placed
        /// on the first timed frame.
        /// </summary>
        private float _goldTimer = 15f;
        public GameObject[] snackMans;
        /// <summary>
        /// Index into snackMans of the look to show; because it is static, a value set before this
        /// scene loads is still there when Awake calls SetUpSnakMan.
        /// </summary>
        public static int selectedSnakMan = 0;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy; the static Apply, round and win methods
        /// dereference these, so they need a live GameManager.
        /// </summary>
        private static UIManager _uiManager;
        private static Player _snake;
        public static bool IsGameOver = false;
        public static bool IsRoundOver = false;

        /// <summary>
        /// Filled by InitBoard from the level class and zeroed by OnDestroy.
        /// </summary>
        public static int BodyParts;
        public static int SnakeLenghtPerScore;
        public static int PointsToWin;
        /// <summary>
        /// Static and readonly, so these lists outlive the scene; OnDestroy must clear them or the
        /// next level would still hold components of destroyed objects.
        /// </summary>
        private static readonly List<Ghost> _ghostList = new List<Ghost>();
        private static readonly List<Dot> _dotsList = new List<Dot>();
        private static readonly List<PowerUp> _powerUpsList = new List<PowerUp>();
        /// <summary>
        /// Level layout indexed [row, column] with 18 rows and 12 columns; InitDots places a dot on
        /// each cell holding 0, and the Board property hands this same array to other code.
        /// </summary>
        private static readonly int[,] _board = new int[18, 12];
        /// <summary>
        /// Occupancy grid for drops: it starts as a copy of the layout with the start cell set to
        /// 1, a cell must read 0 to take a golden dot or power-up, placing one sets it to 1, and
        /// FreeCell sets it back to 0.
        /// </summary>
        private static readonly int[,] _boardForPU = new int[18, 12];

        private GameObject _dotPrefab;
        private GameObject _powerUp;
        private GameObject _armorPowerUp;
        private GameObject _doublePowerUp;
        private GameObject _extraLifePowerUp;
        private GameObject _fastPowerUp;
        private GameObject _slowPowerUp;
        private GameObject _halfPowerUp;
        private GameObject _superPowerUp;
        private GameObject _ghostBlue;
        private GameObject _ghostGreen;
        private GameObject _ghostPing;
        private GameObject _ghostRed;
        /// <summary>
        /// Number of golden dots this instance has placed; LateUpdate stops adding them once it
        /// reaches 4.
        /// </summary>
        private int _goldenCount;
        public static bool continueLevel = false;
        #region Methods

        private void Awake()
        {
            SetUpSnakMan();
            User.Score = 0;
            User.Health = 3;
            IsRoundOver = false;
            IsGameOver = false;

            // The player must be found before InitBoard, which writes its StartPosition, and its
            // InitParams runs last so it sees that position.
            _uiManager = FindObjectOfType<UIManager>();
            _uiManager.InitParams();
            _snake = FindObjectOfType<Player>();



            // Level is the static copy that InitBoard switches on.
            Level = CurrentLevel;
            User.Level = CurrentLevel;
            // Prefabs load before InitDots and InitGhosts instantiate them, and InitBoard fills
            // _board before InitDots reads it.
            InitPrefabs();
            InitBoard(Level);
            InitDots();
            InitGhosts();
            _snake.InitParams();
        }

        /// <summary>
        /// Hides every look and then shows only the one at selectedSnakMan, which must be a valid
        /// index into snackMans.
        /// </summary>
        void SetUpSnakMan()
        {
            foreach (GameObject item in snackMans)
            {
                item.SetActive(false);
            }
            snackMans[selectedSnakMan].SetActive(true);
        }
        /// <summary>
        /// The two grids are not reset here because InitBoard overwrites every cell of both when
        /// the next level is one of 1 to 10.
        /// </summary>
        public void OnDestroy()
        {            
            _snake = null;
            _ghostList.Clear();
            _dotsList.Clear();
            _powerUpsList.Clear();
            _uiManager = null;

            PointsToWin = 0;
            BodyParts = 0;
            SnakeLenghtPerScore = 0;
        }

        /// <summary>
        /// Each case copies all 216 cells of one level into both grids, sets the player's start,
        /// and reads that level's length per score, body parts and winning score. For any other
        /// number no case matches, so nothing is copied and those values keep whatever they held.
        /// </summary>
        private static void InitBoard(int level)
        {
            switch (level)
            {
                case 1:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level1.Board[i, j];
                            _boardForPU[i, j] = Level1.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level1.PosX, Level1.PosY);
                    // The grids are indexed [PosY, PosX] while StartPosition is (PosX, PosY), so
                    // PosY is the row and PosX the column; the start cell is blocked so no drop
                    // spawns under the player.
                    _boardForPU[Level1.PosY, Level1.PosX] = 1;

                    SnakeLenghtPerScore = Level1.SnakeLenghtPerScore;
                    BodyParts = Level1.BodyParts;
                    PointsToWin = Level1.PointsToWin;
                    break;
                case 2:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level2.Board[i, j];
                            _boardForPU[i, j] = Level2.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level2.PosX, Level2.PosY);
                    _boardForPU[Level2.PosY, Level2.PosX] = 1;

                    SnakeLenghtPerScore = Level2.SnakeLenghtPerScore;
                    BodyParts = Level2.BodyParts;
                    PointsToWin = Level2.PointsToWin;
                    break;
                case 3:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level3.Board[i, j];
                            _boardForPU[i, j] = Level3.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level3.PosX, Level3.PosY);
                    _boardForPU[Level3.PosY, Level3.PosX] = 1;

                    SnakeLenghtPerScore = Level3.SnakeLenghtPerScore;
                    BodyParts = Level3.BodyParts;
                    PointsToWin = Level3.PointsToWin;
                    break;
                case 4:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level4.Board[i, j];
                            _boardForPU[i, j] = Level4.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level4.PosX, Level4.PosY);
                    _boardForPU[Level4.PosY, Level4.PosX] = 1;

                    SnakeLenghtPerScore = Level4.SnakeLenghtPerScore;
                    BodyParts = Level4.BodyParts;
                    PointsToWin = Level4.PointsToWin;
                    break;
                case 5:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level5.Board[i, j];
                            _boardForPU[i, j] = Level5.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level5.PosX, Level5.PosY);
                    _boardForPU[Level5.PosY, Level5.PosX] = 1;

                    SnakeLenghtPerScore = Level5.SnakeLenghtPerScore;
                    BodyParts = Level5.BodyParts;
                    PointsToWin = Level5.PointsToWin;
                    break;
                case 6:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level6.Board[i, j];
                            _boardForPU[i, j] = Level6.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level6.PosX, Level6.PosY);
                    _boardForPU[Level6.PosY, Level6.PosX] = 1;

                    SnakeLenghtPerScore = Level6.SnakeLenghtPerScore;
                    BodyParts = Level6.BodyParts;
                    PointsToWin = Level6.PointsToWin;
                    break;
                case 7:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level7.Board[i, j];
                            _boardForPU[i, j] = Level7.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level7.PosX, Level7.PosY);
                    _boardForPU[Level7.PosY, Level7.PosX] = 1;

                    SnakeLenghtPerScore = Level7.SnakeLenghtPerScore;
                    BodyParts = Level7.BodyParts;
                    PointsToWin = Level7.PointsToWin;
                    break;
                case 8:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level8.Board[i, j];
                            _boardForPU[i, j] = Level8.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level8.PosX, Level8.PosY);
                    _boardForPU[Level8.PosY, Level8.PosX] = 1;

                    SnakeLenghtPerScore = Level8.SnakeLenghtPerScore;
                    BodyParts = Level8.BodyParts;
                    PointsToWin = Level8.PointsToWin;
                    break;
                case 9:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level9.Board[i, j];
                            _boardForPU[i, j] = Level9.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level9.PosX, Level9.PosY);
                    _boardForPU[Level9.PosY, Level9.PosX] = 1;

                    SnakeLenghtPerScore = Level9.SnakeLenghtPerScore;
                    BodyParts = Level9.BodyParts;
                    PointsToWin = Level9.PointsToWin;
                    break;
                case 10:
                    for (var i = 0; i < 18; i++)
                    {
                        for (var j = 0; j < 12; j++)
                        {
                            _board[i, j] = Level10.Board[i, j];
                            _boardForPU[i, j] = Level10.Board[i, j];
                        }
                    }

                    _snake.StartPosition = new Vector2(Level10.PosX, Level10.PosY);
                    _boardForPU[Level10.PosY, Level10.PosX] = 1;

                    SnakeLenghtPerScore = Level10.SnakeLenghtPerScore;
                    BodyParts = Level10.BodyParts;
                    PointsToWin = Level10.PointsToWin;
                    break;
            }
        }

        private void InitPrefabs()
        {
            _dotPrefab = (GameObject)Resources.Load("Prefabs/GreedDot");

            _armorPowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/armorPowerUp");
            _doublePowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/doublePowerUp");
            _extraLifePowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/extraLifePowerUp");
            _fastPowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/fastPowerUp");
            _slowPowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/slowPowerUp");
            _halfPowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/halfPowerUp");
            _doublePowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/doublePowerUp");
            _superPowerUp = (GameObject)Resources.Load("Prefabs/PowerUps/superPowerUp");

            _ghostBlue = (GameObject)Resources.Load("Prefabs/Ghosts/GhostBlue");
            _ghostGreen = (GameObject)Resources.Load("Prefabs/Ghosts/GhostGreen");
            _ghostPing = (GameObject)Resources.Load("Prefabs/Ghosts/GhostPing");
            _ghostRed = (GameObject)Resources.Load("Prefabs/Ghosts/GhostRed");
        }

        /// <summary>
        /// Finds the parent by name, so a scene object called "[Dots]" must exist; every cell of
        /// _board holding 0 gets one dot, and each Dot component goes into _dotsList.
        /// </summary>
        private void InitDots(string parent = "[Dots]")
        {
            var dots = GameObject.Find(parent);

            for (var i = 0; i < 18; i++)
            {
                for (var j = 0; j < 12; j++)
                {
                    if (_board[i, j] == 0)
                    {
                        // Row i and column j map to x = 0.8j − 4.4 and y = 7.8 − 0.8i at depth −4;
                        // for example cell (0, 0) lands at (−4.4, 7.8) and cell (17, 11) at (4.4,
                        // −5.8).
                        var dot =
                            Instantiate(_dotPrefab, new Vector3(j * 0.8f - 4.4f, 12f - i * 0.8f - 4.2f, -4f),
                                new Quaternion()) as GameObject;
                        dot.name = "dot";
                        dot.transform.SetParent(dots.transform);

                        _dotsList.Add(dot.GetComponent<Dot>());
                    }
                }
            }
        }

        /// <summary>
        /// Places one golden dot on a random free cell of _boardForPU, using the same cell-to-world
        /// mapping as InitDots.
        /// </summary>
        private void AddGoldenDot(string parent = "[Dots]")
        {
            var dots = GameObject.Find(parent);
            int i;
            int j;

            // Integer Random.Range leaves out its upper bound, so i runs 0 to 17 and j 0 to 11;
            // the loop keeps drawing until it hits a cell reading 0, so at least one such cell
            // must exist.
            do
            {
                i = Random.Range(0, 18);
                j = Random.Range(0, 12);
            } while (_boardForPU[i, j] != 0);
            // Claiming the cell keeps later golden dots and power-ups from landing on it.
            _boardForPU[i, j] = 1;

            var dot =
                Instantiate(_dotPrefab, new Vector3(j * 0.8f - 4.4f, 12f - i * 0.8f - 4.2f, -4f),
                    new Quaternion()) as GameObject;
            dot.name = "golden_dot";
            dot.transform.SetParent(dots.transform);
            // The dot is marked golden on its component and tinted yellow, so it looks different
            // from the ordinary dots spawned by InitDots.
            dot.GetComponent<Dot>().IsGolden = true;
            dot.GetComponent<SpriteRenderer>().color = Color.yellow;
        }

        /// <summary>
        /// Spawns one ghost of each colour at (−100, −100), far outside the board's area, which
        /// spans x from −4.4 to 4.4.
        /// </summary>
        private void InitGhosts()
        {
            var blue =
                 Instantiate(_ghostBlue, new Vector3(-100, -100), new Quaternion()) as GameObject;
            
            var red =
                Instantiate(_ghostRed, new Vector3(-100, -100), 
                new Quaternion()) as GameObject;
            
            var green =
                Instantiate(_ghostGreen, new Vector3(-100, -100), 
                    new Quaternion()) as GameObject;
            
            var ping =
                Instantiate(_ghostPing, new Vector3(-100, -100),
                   new Quaternion()) as GameObject;
            
            // List order is blue, green, ping, red, which differs from the order of instantiation;
            // ResetCharacters walks the list in this order.
            AddGhostToList(blue, "[Ghosts]");
            AddGhostToList(green, "[Ghosts]");
            AddGhostToList(ping, "[Ghosts]");
            AddGhostToList(red, "[Ghosts]");
        }
        /// <summary>
        /// Every ghost is named "ghost", scaled to 0.42 on x and y, parented under the scene object
        /// "[Ghosts]", and its Ghost component added to _ghostList.
        /// </summary>
        private void AddGhostToList(GameObject ghost, string parent = "[Ghosts]")
        {
             var ghosts = GameObject.Find(parent);           
            ghost.name = "ghost";
            ghost.transform.localScale = new Vector3(0.42f,0.42f,1);
            ghost.transform.SetParent(ghosts.transform);
            _ghostList.Add(ghost.GetComponent<Ghost>());
        }

        private void LateUpdate()
        {           

            // Escape resumes when the game-over panel is showing and opens the pause screen
            // otherwise; either branch returns, so neither timer advances on that frame.
            if (Input.GetKeyUp(KeyCode.Escape) && _uiManager.GameOverPanel.activeInHierarchy)
            {
                _uiManager.OnResumeClick();
                return;
            }
           else if (Input.GetKeyUp(KeyCode.Escape) && !_uiManager.GameOverPanel.activeInHierarchy )
            {
                _uiManager.ShowPause();
                return;
            }
            

            _powerUpTimer += Time.deltaTime;

            if (_powerUpTimer > 10)
            {
                // Random.Range with ints leaves out 7, so it picks one of the seven power-up types.
                AddPowerUp((PowerUps)Random.Range(0, 7));
                _powerUpTimer = 0;
            }

            _goldTimer += Time.deltaTime;

            if (_goldTimer > 15)
            {
                // After four golden dots no more are added, but the timer below is still reset
                // every 15 seconds.
                if (_goldenCount < 4)
                {
                    AddGoldenDot();
                    _goldenCount++;
                }

                _goldTimer = 0;
            }
        }

        /// <summary>
        /// Maps the power-up type to its loaded prefab, claims a random free cell in _boardForPU as
        /// AddGoldenDot does, and spawns the drop there under "[PowerUps]", adding it to
        /// _powerUpsList.
        /// </summary>
        private void AddPowerUp(PowerUps powerUp)
        {
            GameObject powerUpGameObject = null;

            switch (powerUp)
            {
                case PowerUps.ExtraLife:
                    powerUpGameObject = _extraLifePowerUp;
                    break;
                case PowerUps.Fast:
                    powerUpGameObject = _fastPowerUp;
                    break;
                case PowerUps.Slow:
                    powerUpGameObject = _slowPowerUp;
                    break;
                case PowerUps.Armor:
                    powerUpGameObject = _armorPowerUp;
                    break;
                case PowerUps.Half:
                    powerUpGameObject = _halfPowerUp;
                    break;
                case PowerUps.Double:
                    powerUpGameObject = _doublePowerUp;
                    break;
                case PowerUps.Super:
                    powerUpGameObject = _superPowerUp;
                    break;

            }

            int i;
            int j;
            // Same draw as in AddGoldenDot: rows 0 to 17, columns 0 to 11, retried until the cell
            // reads 0, and then marked 1.
            do
            {
                i = Random.Range(0, 18);
                j = Random.Range(0, 12);
            } while (_boardForPU[i, j] != 0);
            _boardForPU[i, j] = 1;
            powerUpGameObject = Instantiate(powerUpGameObject, new Vector3(j * 0.8f - 4.4f, 12f - i * 0.8f - 4.2f, -4f),
                    new Quaternion()) as GameObject;
            powerUpGameObject.transform.localScale= new Vector3(2.3f, 2.3f);
            // A PowerUp component is added when the prefab has none, so the lines below can always
            // set its type and cell.
            if (!powerUpGameObject.GetComponent<PowerUp>())
            {
                powerUpGameObject.AddComponent<PowerUp>();
            }
            powerUpGameObject.GetComponent<PowerUp>().PowerUps = powerUp;
            // The drop keeps its own grid row and column next to its type.
            powerUpGameObject.GetComponent<PowerUp>().Row = i;
            powerUpGameObject.GetComponent<PowerUp>().Column = j;
            powerUpGameObject.transform.position = new Vector3(j * 0.8f - 4.4f, 12f - i * 0.8f - 4.2f, -4f);
            // Puts the sprite on the "PowerUp" sorting layer so its draw order is set by that
            // layer rather than by the default one.
            powerUpGameObject.GetComponent<SpriteRenderer>().sortingLayerName = "PowerUp"; 
            powerUpGameObject.transform.SetParent(GameObject.Find("[PowerUps]").transform);
            _powerUpsList.Add(powerUpGameObject.GetComponent<PowerUp>());
        }


        /// <summary>
        /// Runs the effect for the picked drop's type, then calls ResetPosition on that drop and
        /// shows the matching text on the UI.
        /// </summary>
        public static void ApplyPowerUp(PowerUp powerUp)
        {
            switch (powerUp.PowerUps)
            {
                case PowerUps.ExtraLife:
                    ApplyExtraLife();
                    break;
                case PowerUps.Fast:
                    ApplyFastPowerUp();
                    break;
                case PowerUps.Slow:
                    ApplySlowPowerUp();
                    break;
                case PowerUps.Armor:
                    ApplyArmorPowerUp();
                    break;
                case PowerUps.Half:
                    ApplyHalfPowerUp();
                    break;
                case PowerUps.Double:
                    ApplyDoublePowerUp();
                    break;
                case PowerUps.Super:
                    ApplySuperPowerUp();
                    break;
            }
           
            powerUp.ResetPosition();
            _uiManager.ShowPowerUpText(powerUp.PowerUps);
            
        }

        /// <summary>
        /// Does the same as ApplyPowerUp from a bare type, with no drop object to reset.
        /// </summary>
        public static void ApplyPowerUps(PowerUps powerUps)
        {
            switch (powerUps)
            {
                case PowerUps.ExtraLife:
                    ApplyExtraLife();
                    break;
                case PowerUps.Fast:
                    ApplyFastPowerUp();
                    break;
                case PowerUps.Slow:
                    ApplySlowPowerUp();
                    break;
                case PowerUps.Armor:
                    ApplyArmorPowerUp();
                    break;
                case PowerUps.Half:
                    ApplyHalfPowerUp();
                    break;
                case PowerUps.Double:
                    ApplyDoublePowerUp();
                    break;
                case PowerUps.Super:
                    ApplySuperPowerUp();
                    break;
            }
            _uiManager.ShowPowerUpText(powerUps);

        }

        /// <summary>
        /// Health is capped at 4; after the increment the icon at Health − 1 is shown, so going
        /// from 3 to 4 shows HealthSprites[3], which needs at least four entries.
        /// </summary>
        private static void ApplyExtraLife()
        {
            if (User.Health < 4)
            {
                User.Health++;
                _uiManager.HealthSprites[User.Health - 1].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Doubles the player's speed multiplier and sets its speed timer to 1, while the UI shows
        /// the effect for 5 seconds.
        /// </summary>
        private static void ApplyFastPowerUp()
        {
            _uiManager.ShowPowerUp(5f, PowerUps.Fast);
            _snake.speedMultiplier = 2;
            _snake.speedTimer = 1f;
        }

        /// <summary>
        /// Halves the speed multiplier, with the same timer value and 5-second UI display as the
        /// fast power-up.
        /// </summary>
        private static void ApplySlowPowerUp()
        {
            _uiManager.ShowPowerUp(5f, PowerUps.Slow);
            _snake.speedMultiplier = 0.5f;
            _snake.speedTimer = 1f;
        }

        /// <summary>
        /// Sets the player's armour timer to 15, matching the 15 seconds the UI shows.
        /// </summary>
        private static void ApplyArmorPowerUp()
        {
            _uiManager.ShowPowerUp(15, PowerUps.Armor);
            _snake.armorTimer = 15f;
        }

        /// <summary>
        /// A body length of 1 is left alone. Otherwise extraLenght drops by length / 2 − 1, and by
        /// one more when the length is above 2: a length of 6 gives −6/2 + 1 = −2, then −1, so −3
        /// in all; a length of 2 gives 0 and no change.
        /// </summary>
        private static void ApplyHalfPowerUp()
        {
            if (_snake.BodyLenght == 1)
            {
                return;
            }

            _snake.extraLenght += -_snake.BodyLenght / 2 + 1;
            if (_snake.BodyLenght > 2)
            {
                _snake.extraLenght--;
            }

            // Reactivates any inactive body part among the first BodyLenght entries of bodyParts.
            for (var i = 0; i < _snake.BodyLenght; i++)
            {
                if (!_snake.bodyParts[i].activeInHierarchy)
                {
                    _snake.bodyParts[i].gameObject.SetActive(true);
                }
            }

        }

        /// <summary>
        /// Sets extraLenght to the current body length, then reactivates every inactive entry in
        /// bodyParts.
        /// </summary>
        private static void ApplyDoublePowerUp()
        {
            _snake.extraLenght = 0;
            _snake.extraLenght = _snake.BodyLenght;
        
            for (var i = 0; i < _snake.bodyParts.Count; i++)
            {
                if (!_snake.bodyParts[i].activeInHierarchy)
                {
                    _snake.bodyParts[i].gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Combines armour for 15 seconds with a speed multiplier of 2; unlike the fast power-up,
        /// it leaves speedTimer unchanged.
        /// </summary>
        private static void ApplySuperPowerUp()
        {
            _uiManager.ShowPowerUp(15, PowerUps.Super);
            _snake.armorTimer = 15;
            _snake.speedMultiplier = 2;
        }

        /// <summary>
        /// A coroutine, so nothing in it runs unless it is started, for example with
        /// StartCoroutine; IsRoundOver stays true from the first line until the final 0.8-second
        /// wait ends.
        /// </summary>
        public static IEnumerator LooseRound()
        {
            IsRoundOver = true;
            User.Health--;

            // The icon hidden is the one at the new health value: going from 3 to 2 hides
            // HealthSprites[2], and going from 1 to 0 hides HealthSprites[0]; a negative index is
            // skipped.
            if (User.Health >= 0)
            {
                _uiManager.HealthSprites[User.Health].gameObject.SetActive(false);
            }

            // At 0 or below, the game ends after a 0.2-second pause; otherwise the player and
            // ghosts go back to their start positions at once.
            if (User.Health <= 0)
            {
                yield return new WaitForSeconds(0.2f);
                GameOver();
            }
            else
            {
                ResetCharacters();
            }
            yield return new WaitForSeconds(0.8f);
            IsRoundOver = false;
        }

        /// <summary>
        /// The win test is Score ≥ PointsToWin, using the value InitBoard read for the current
        /// level.
        /// </summary>
        public static void CheckIfWin()
        {
            if (User.Score >= PointsToWin)
            {
                WinGame();
            }
        }

        /// <summary>
        /// User.Level is raised before the two UI calls run.
        /// </summary>
        private static void WinGame()
        {
            User.Level++;
            _uiManager.ShowGameWin();
            _uiManager.SetLevel();
        }

        private static void UnShowPowerUps()
        {
            foreach (var powerUp in _powerUpsList)
            {
                if (powerUp.PowerUps == PowerUps.Slow || powerUp.PowerUps == PowerUps.Double)
                {
                    powerUp.Flicker(0.4f);
                }
            }
        }

        /// <summary>
        /// Gives a drop's cell back to the free-cell search of AddPowerUp and AddGoldenDot.
        /// </summary>
        public static void FreeCell(int i, int j)
        {
            _boardForPU[i, j] = 0;
        }

        /// <summary>
        /// Resets the player first, then each ghost in _ghostList.
        /// </summary>
        public static void ResetCharacters()
        {
            _snake.ResetPosition();
            foreach (var ghost in _ghostList)
            {
                ghost.ResetPosition();
            }
        }

        /// <summary>
        /// Sets the static flag and shows the game-over screen; it does not touch the lists or
        /// timers.
        /// </summary>
        public static void GameOver()
        {
            IsGameOver = true;
            _uiManager.ShowGameOver();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the array itself rather than a copy, so writes through it change the layout this
        /// class reads.
        /// </summary>
        public static int[,] Board
        {
            get { return _board; }
        }

        #endregion
    }
}
