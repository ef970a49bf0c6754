/*
 * LateUpdate counts time until a random lifetime from Awake passes, then starts one flicker
 * coroutine. That coroutine blinks the sprite, gives the Row and Column cell back through
 * GameManager.FreeCell and destroys the object.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

namespace Assets.Scripts
{
    /// <summary>
    /// A pickup that lives 15 to 24 s (Random.Range with ints excludes 25), then flickers,
    /// gives its board cell back and destroys itself.
    /// </summary>
    public class PowerUp : MonoBehaviour
    {
        public PowerUps PowerUps;
        public int Row;
        public int Column;

        private SpriteRenderer _spriteRenderer;
        private Animator _animator;

        private float _timer;
        private float _timerToDestroy;
        private bool _isFlicker;

        void Awake()
        {
            _spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            _animator = gameObject.GetComponent<Animator>();
            _timerToDestroy = Random.Range(15, 25);
        }

        void Start()
        {
            _animator.Play("idle");
        }

        void LateUpdate()
        {
            _timer += Time.deltaTime;
            // _isFlicker keeps the flicker coroutine from being started more than once.
            if (_timer > _timerToDestroy && !_isFlicker)
            {
                Flicker(0.2f);
                _isFlicker = true;
                _timer = 0;
            }
        }

        public void Flicker(float wait)
        {
            StartCoroutine(LightFlicker(wait));
        }

        IEnumerator LightFlicker(float wait)
        {
            double time = 0;

            // With wait 0.2 the loop runs twice, since time grows by 0.1 each pass. Each pass
            // hides the sprite for about 0.067 s and shows it for 0.2 s, then 0.4 s pass before
            // removal.
            while (time < wait)
            {
                _spriteRenderer.color = new Color(1f, 1f, 1f, 0f);
                yield return new WaitForSeconds(wait / 3);
                _spriteRenderer.color = Color.white;
                yield return new WaitForSeconds(wait);
                time += 0.1f;
            }

            yield return new WaitForSeconds(wait * 2);

            // Row and Column must be the cell the pickup was placed in, as that is the cell that
            // gets freed.
            GameManager.FreeCell(Row, Column);
            Destroy(gameObject);
            yield return null;
        }

        public void ResetPosition()
        {
            transform.position = new Vector3(-200, -200);
        }
    }
}
