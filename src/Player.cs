/*
 * Moves a grid-based snake head and up to 14 body parts over GameManager.Board, where 0 marks a
 * free cell. Update accumulates _speed; each time it reaches 0.5, the head steps one cell in the
 * current direction and every body cell shifts forward one place. Between steps, UpdatePosition
 * interpolates the sprites from the saved old cells to the new ones. Touch swipes and key releases
 * only change the direction, and only toward a free neighbour. Triggers feed score, gold and
 * power-ups, while ghost collisions go through TakeDamage.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.ui;
using UnityEngine;
using System;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Text textxt;
    private int _oldX, _oldY;
    private int _posX = 6, _posY = 10;

    /// <summary>
    /// Body cells in board coordinates, with index 0 next to the head. The size 14 matches the
    /// length cap applied in Update.
    /// </summary>
    private readonly int[] _bodyPosX = new int[14],
        _bodyPosY = new int[14];

    /// <summary>
    /// Cells as they were before the last step, used as the start points of the interpolation.
    /// </summary>
    private readonly int[] _oldBodyPosX = new int[14],
        _oldBodyPosY = new int[14];

    /// <summary>
    /// _directY = 1 means up: the row index decreases because the step subtracts _directY from
    /// _posY.
    /// </summary>
    private int _directX = -1, _directY = 0;
    public Vector2 MoveVector; //the direction of the character will be move

    public Vector2 StartPosition; // here saved strt character position for reset
    public AudioSource eatDots;
    public int BodyLenght;
    [SerializeField] public List<GameObject> bodyParts = new List<GameObject>(14);
    public float _speed;

    public Vector2 startPos; //start position of end drag
    public float _minSwipeDistY;
    public float _minSwipeDistX;

    public float speedMultiplier;
    public float speedTimer;

    public float armorTimer;
    public int extraLenght;
    public Text coord;
    public bool canTakeDamage;
    /// <summary>
    /// Same array object as GameManager.Board, indexed [row, column]; any non-zero value blocks
    /// movement.
    /// </summary>
    private int[,] _board;
    public Tutorial tutorial;

    private void Awake()
    {
        _board = GameManager.Board;
        eatDots = GameObject.FindGameObjectWithTag("DotSound").GetComponent<AudioSource>();
        // The dot sound copies the mute state of the SoundManager's source as it is at Awake.
        eatDots.mute = FindObjectOfType<SoundManager>().GetComponent<AudioSource>().mute;
        tutorial = FindObjectOfType<Tutorial>().GetComponent<Tutorial>();
    }

    public void InitParams() //initial values
    {
        canTakeDamage = true;
        Time.timeScale = 1;
        MoveVector = Vector2.left;
        // Grid to world: x = col*0.8 - 4.4 and y = 7.8 - row*0.8, so the default cell (6, 10)
        // lands at (0.4, -0.2). The head sits at z -6, in front of body parts at -5.
        transform.position = new Vector3(_posX * 0.8f - 4.4f, 12 - _posY * 0.8f - 4.2f, -6);

        for (var i = 0; i < 14; i++)
        {
            _bodyPosX[i] = _posX;
            _bodyPosY[i] = _posY;
            _oldBodyPosX[i] = _posX;
            _oldBodyPosY[i] = _posY;
            _oldX = _posX;
            _oldY = _posY;
        }

        foreach (var g in bodyParts)
            g.gameObject.SetActive(false);

        // BodyLenght must not exceed bodyParts.Count here, as the 1..14 clamp only happens later
        // in Update.
        for (var d = 0; d < BodyLenght; d++)
            bodyParts[d].SetActive(true);

        speedMultiplier = 1;
        extraLenght = 0;
        ResetPosition();
    }

    // Update is called once per frame
    private void Update()
    {
        // At multiplier 1 a step happens every 0.5 s; at 2, every 0.25 s.
        _speed += Time.deltaTime * speedMultiplier;
        if (armorTimer > 0)
            armorTimer -= Time.deltaTime;

        // While armor lasts, a boosted multiplier decays by 1/15 per second. Otherwise speedTimer
        // drains at 1/5 per second, and the multiplier returns to 1 when speedTimer goes negative,
        // so a speedTimer of 1 lasts 5 s.
        if (speedMultiplier > 1 && armorTimer > 0)
            speedMultiplier -= Time.deltaTime / 15;
        else if (speedMultiplier > 1)
        {
            speedTimer -= Time.deltaTime / 5;
            if (speedTimer < 0)
            {
                speedMultiplier = 1;
                speedTimer = 0;
            }
        }
        else if (speedMultiplier < 1)
        {
            speedTimer -= Time.deltaTime / 5;
            if (speedTimer < 0)
            {
                speedMultiplier = 1;
                speedTimer = 0;
            }
        }
        else
        {
            speedMultiplier = 1f;
        }

        // Clamped because the shift and the tail copy below index up to BodyLenght - 1 in arrays
        // of 14.
        if (BodyLenght > 14)
            BodyLenght = 14;

        if (BodyLenght < 1)
            BodyLenght = 1;

        if (extraLenght > 5)
            extraLenght = 5;

        // Old cells are saved before moving so UpdatePosition can interpolate from them during the
        // next interval.
        if (_speed >= 0.5f)
        {
            _oldX = _posX;
            _oldY = _posY;
            for (var i = 0; i < 14; i++)
            {
                _oldBodyPosX[i] = _bodyPosX[i];
                _oldBodyPosY[i] = _bodyPosY[i];
            }

            // The target cell is [row - _directY, col + _directX]. If it is blocked, the snake
            // stays put but _speed still resets, so it retries after another 0.5 s.
            if (_board[_posY - _directY, _posX + _directX] == 0)
            {
                _posX += _directX;
                _posY -= _directY;

                // Shifting from tail to head lets each segment copy its predecessor before that
                // one is overwritten. For example, with length 3, body (5,10),(4,10),(3,10) and
                // the head moving from column 6 to 7, the body becomes (6,10),(5,10),(4,10).
                for (var i = BodyLenght - 1; i > 0; i--)
                {
                    _bodyPosX[i] = _bodyPosX[i - 1];
                    _bodyPosY[i] = _bodyPosY[i - 1];
                }

                _bodyPosX[0] = _oldX;
                _bodyPosY[0] = _oldY;

                // Unused slots collapse onto the tail cell, so a part that AddScore activates
                // later appears at the tail.
                for (var i = BodyLenght; i < 14; i++)
                {
                    _bodyPosX[i] = _bodyPosX[BodyLenght - 1];
                    _bodyPosY[i] = _bodyPosY[BodyLenght - 1];
                }
            }

            _speed = 0f;
        }

        if (GameManager.IsGameOver)
            return;

        //swipe detection
        SwipeDetect();

        ChangeDirection();

        UpdatePosition();
    }

    private void UpdatePosition()
    {
        // The Lerp factor _speed*2 runs from 0 to 1 over the 0.5 step interval. Lerp clamps, so
        // the negative _speed left by ResetPosition holds sprites on their old cells.
        for (var i = 0; i < bodyParts.Count; i++)
            if (bodyParts[i].activeInHierarchy)
                bodyParts[i].transform.position = Vector3.Lerp(
                    new Vector3(_oldBodyPosX[i] * 0.8f - 4.4f, 12 - _oldBodyPosY[i] * 0.8f - 4.2f, -5),
                    new Vector3(_bodyPosX[i] * 0.8f - 4.4f, 12 - _bodyPosY[i] * 0.8f - 4.2f, -5), _speed * 2f);

        transform.position = Vector3.Lerp(new Vector3(_oldX * 0.8f - 4.4f, 12 - _oldY * 0.8f - 4.2f, -6),
            new Vector3(_posX * 0.8f - 4.4f, 12 - _posY * 0.8f - 4.2f, -6), _speed * 2f);

        // Rotate runs only when the head is within 0.15 units of its target cell centre, so the
        // sprite turns at the cell and not mid-move.
        if (Math.Abs(transform.position.x - (_posX * 0.8f - 4.4f)) < 0.15f)
            if (Math.Abs(transform.position.y - (12 - _posY * 0.8f - 4.2f)) < 0.15f)
                Rotate();
    }

    private void Rotate()
    {
        // Up rotates +90 and down -90; left and right both use 0 and differ only by flipX.
        if (_directX == 0 && _directY == -1)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 90f);
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else if (_directX == 0 && _directY == 1)
        {
            transform.localRotation = Quaternion.Euler(0, 0, -90f);
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else if (_directX == -1 && _directY == 0)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0f);
            GetComponent<SpriteRenderer>().flipX = false;
        }
        else if (_directX == 1 && _directY == 0)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0f);
            GetComponent<SpriteRenderer>().flipX = true;
        }
    }

    public void TakeDamage(Ghost ghost)
    {
        // With armor the ghost is sent back and the player is untouched. Without it, canTakeDamage
        // lets LooseRound start only once, until ResetPosition sets the flag true again.
        if (armorTimer > 0)
        {
            ghost.ResetPosition();
        }
        else
        {
            if (canTakeDamage)
            {
                canTakeDamage = false;
                StartCoroutine(GameManager.LooseRound());
            }
        }
    }

    public void SwipeDetect()
    {
        // Only the first touch counts: its start is stored on Began and the swipe is judged on
        // Ended.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Began: // this is a new touch
                    startPos = touch.position;
                    break;
                case TouchPhase.Ended: //touch has finished detect direction
                    var tempDeltaY = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
                    var tempDeltaX = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
                    // A swipe must exceed the minimum distance and start below 80% of the screen
                    // height, with touch y counted from the bottom. The larger axis wins; on an
                    // exact tie both blocks can fire, and the horizontal one, running last, sets
                    // the direction.
                    if (tempDeltaY > _minSwipeDistY && startPos.y / Screen.height < 0.8f && tempDeltaY >= tempDeltaX)
                    {
                        var sign = Mathf.Sign(touch.position.y - startPos.y);
                        if (sign > 0)
                        {
                            UpMove();
                        }
                        else if (sign < 0)
                        {
                            DownMove();
                        }
                    }

                    if (tempDeltaX > _minSwipeDistX && startPos.y / Screen.height < 0.8f && tempDeltaY <= tempDeltaX)
                    {
                        var sign = Mathf.Sign(touch.position.x - startPos.x);
                        if (sign > 0)
                            RightMove();
                        else if (sign < 0)
                            LeftMove();
                    }

                    break;
            }
        }
    }

    public void ChangeDirection()
    {
        // Reacts on key release. If several keys are released in one frame, the later checks win,
        // so S or Down overrides the others.
        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
            LeftMove();
        if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
            RightMove();
        if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
            UpMove();
        if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
            DownMove();
    }

    private void DownMove()
    {
        // A turn into a blocked neighbour is refused and the old direction kept. The check reads
        // _board one cell away, so the head needs a neighbour on that side inside the array.
        if (_board[_posY + 1, _posX] != 0) return;

        _directX = 0;
        _directY = -1;
    }

    private void UpMove()
    {
        if (_board[_posY - 1, _posX] != 0) return;
        _directX = 0;
        _directY = 1;
    }

    private void RightMove()
    {
        if (_board[_posY, _posX + 1] != 0) return;
        _directX = 1;
        _directY = 0;
    }

    private void LeftMove()
    {
        if (_board[_posY, _posX - 1] != 0) return;
        _directX = -1;
        _directY = 0;
        // Left also resets the sprite at once instead of waiting for Rotate.
        transform.localRotation = Quaternion.Euler(0, 0, 0f);
        GetComponent<SpriteRenderer>().flipX = false;
    }

    public void ResetPosition() //come back player position to the start- position
    {
        // StartPosition holds grid cell coordinates, truncated to int, not world units.
        _posX = (int) StartPosition.x;
        _posY = (int) StartPosition.y;
        _oldX = _posX;
        _oldY = _posY;
        transform.position = new Vector3(_posX * 0.8f - 4.4f, 12 - _posY * 0.8f - 4.2f, -6);
        transform.localRotation = Quaternion.Euler(0, 0, 0f);
        for (var g = 0; g < bodyParts.Count; g++)
        {
            _bodyPosX[g] = _posX;
            _bodyPosY[g] = _posY;
            _oldBodyPosX[g] = _posX;
            _oldBodyPosY[g] = _posY;
            bodyParts[g].transform.position =
                new Vector3(_bodyPosX[g] * 0.8f - 4.4f, 12 - _bodyPosY[g] * 0.8f - 4.2f, -6);
        }

        // -1 adds a start delay: at multiplier 1 it takes 1.5 s to reach the 0.5 step threshold.
        _speed = -1;
        speedMultiplier = 1;
        canTakeDamage = true;
    }

    //add to player body additional lenght 
    private void AddScore()
    {
        // Dots eaten while continuing a level go to ExtraScore and skip the win check.
        if (!GameManager.continueLevel)
        {
            User.Score += 1;
            GameManager.CheckIfWin();
        }
        else
        {
            User.ExtraScore += 1;
        }

        // Length comes from the combined score. For example, with SnakeLenghtPerScore = 5 and 12
        // points, 12/5 = 2; adding extraLenght 1 and then 1 gives BodyLenght 4, which activates
        // bodyParts[3].
        var tempLenght = (User.Score + User.ExtraScore) / GameManager.SnakeLenghtPerScore;

        if ((User.Score + User.ExtraScore) / GameManager.SnakeLenghtPerScore > 14)
        {
            tempLenght = 14;
        }

        BodyLenght = tempLenght + extraLenght + 1;

        // Only the part at the new length is activated. A length past the list is ignored here and
        // clamped to 14 in the next Update.
        if (BodyLenght > bodyParts.Count)
            return;
        if (!bodyParts[BodyLenght - 1].activeInHierarchy)
            bodyParts[BodyLenght - 1].gameObject.SetActive(true);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        var ghost = other.gameObject.GetComponent<Ghost>();

        if (ghost)
        {
            TakeDamage(ghost);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The sound plays for every trigger, including ones that are neither dots nor power-ups.
        eatDots.Play();
        var dot = other.gameObject.GetComponent<Dot>();
        if (dot)
        {
            // Golden dots add gold and are destroyed instead of respawning. The first one ever
            // pauses on tip 4 until Tutorial.GoldTip stores SkipGoldDot.
            if (dot.IsGolden)
            {
                if (PlayerPrefs.GetInt("SkipGoldDot") == 0)
                {
                    tutorial.tips[4].SetActive(true); 
                    Time.timeScale = 0;
                }
                User.GoldenScore++;
                ScoreManager.SetGold();
                Destroy(dot.gameObject);
                return;
            }

            AddScore();
            // Regular dots are reused: they are scored, then restarted on their respawn timer.
            dot.ResetRespawnTimer();
        }

        var powerUp = other.gameObject.GetComponent<PowerUp>();
        if (powerUp)
        {
            // The first power-up ever pauses the game on the power-up tip until Tutorial.PowerUpTip
            // saves SkipPowerUp.
            if (PlayerPrefs.GetInt("SkipPowerUp") == 0)
            {
                tutorial.tips[3].SetActive(true);
                Time.timeScale = 0;
            }
            GameManager.ApplyPowerUp(powerUp);
        }
    }
}
