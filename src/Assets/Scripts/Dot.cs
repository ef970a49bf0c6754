using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// A dot of the board, the script of the GreedDot prefab. An eaten dot is hidden and comes back
    /// after RespawnTime seconds; the Player destroys a golden one instead.
    /// </summary>
    public class Dot : MonoBehaviour
    {
        public bool IsGolden;
        public float RespawnTime = 10f;

        private float _respawnTimer;

        private void Update()
        {
            if (_respawnTimer <= 0)
                return;

            _respawnTimer -= Time.deltaTime;
            if (_respawnTimer <= 0)
                Show(true);
        }

        public void ResetRespawnTimer()
        {
            _respawnTimer = RespawnTime;
            Show(false);
        }

        private void Show(bool shown)
        {
            GetComponent<SpriteRenderer>().enabled = shown;
            GetComponent<Collider2D>().enabled = shown;
        }
    }
}
