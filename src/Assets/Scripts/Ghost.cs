using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts
{
    /// <summary>
    /// A ghost on the grid board, with the Player's cell-to-world mapping. StartPosition holds its
    /// start cell (column, row), set on its prefab. It steps one cell per 0.5 s over the open cells
    /// of GameManager.Board and slides between them.
    /// </summary>
    public class Ghost : MonoBehaviour
    {
        public Vector2 StartPosition;

        private static readonly int[] WayX = {1, -1, 0, 0}, WayY = {0, 0, 1, -1};
        private int _posX, _posY, _oldX, _oldY;

        /// <summary>
        /// _directY is the change of the board row per step.
        /// </summary>
        private int _directX, _directY;

        private float _speed;

        private void Start()
        {
            ResetPosition();
        }

        private void Update()
        {
            if (GameManager.IsRoundOver || GameManager.IsGameOver)
                return;

            _speed += Time.deltaTime;
            if (_speed >= 0.5f)
            {
                _oldX = _posX;
                _oldY = _posY;
                ChooseDirection();
                _posX += _directX;
                _posY += _directY;
                _speed = 0f;
            }

            transform.position = Vector3.Lerp(CellPosition(_oldX, _oldY), CellPosition(_posX, _posY), _speed * 2f);
        }

        /// <summary>
        /// A random open way, but never straight back unless the cell is a dead end.
        /// </summary>
        private void ChooseDirection()
        {
            var board = GameManager.Board;
            var ways = new List<int>();
            for (var i = 0; i < 4; i++)
                if (board[_posY + WayY[i], _posX + WayX[i]] == 0 && (WayX[i] != -_directX || WayY[i] != -_directY))
                    ways.Add(i);

            if (ways.Count == 0)
            {
                _directX = -_directX;
                _directY = -_directY;
                return;
            }

            var way = ways[Random.Range(0, ways.Count)];
            _directX = WayX[way];
            _directY = WayY[way];
        }

        public void ResetPosition()
        {
            _posX = _oldX = (int) StartPosition.x;
            _posY = _oldY = (int) StartPosition.y;
            _directX = _directY = 0;
            _speed = 0;
            transform.position = CellPosition(_posX, _posY);
        }

        private static Vector3 CellPosition(int x, int y)
        {
            return new Vector3(x * 0.8f - 4.4f, 12 - y * 0.8f - 4.2f, -5);
        }
    }
}
