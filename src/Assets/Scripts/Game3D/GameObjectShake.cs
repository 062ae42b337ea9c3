using UnityEngine;

namespace Assets.Scripts.Game3D
{
    /// <summary>
    /// Shakes an object around the local position it had when the shake began, then puts it back
    /// there.
    /// </summary>
    public class GameObjectShake : MonoBehaviour
    {
        public float ShakeTime;
        public bool Active;

        private float    _shake;
        private float    _shakeAmount;
        private float    _decreaseFactor;

        private Vector3  _originPos;

        private short _mode=1;

        public GameObjectShake()
        {
        }
        
        // Use this for initialization
        private void Start()
        {
            
        }
        
        // Update is called once per frame
        private void Update()
        {
            if (!Active) return;

            if (_shake > 0)
            {
                // Mode 1 keeps the full amplitude; any other mode scales it by the remaining share
                // of ShakeTime, e.g. 0.5 left of 1 gives half the power.
                transform.localPosition = 
                    _originPos + 
                    (_mode == 1? Random.insideUnitSphere * _shakeAmount 
                    : Random.insideUnitSphere * _shake / ShakeTime * _shakeAmount);

                _shake -= _decreaseFactor * Time.deltaTime;
            }
            else
            {
                transform.localPosition = _originPos;
                Active = false;
            }
        }

        /// <summary>
        /// ShakeTime is set to the shake duration, so the damped mode scales by the remaining
        /// share of it.
        /// </summary>
        private void ShakeBuilding(float time, float power, float timeDec,short mode)
        {
            if (!Active)
                _originPos  = gameObject.transform.localPosition;
            _shake          = time;
            ShakeTime       = time;
            _shakeAmount    = power;
            _decreaseFactor = timeDec;
            _mode = mode;
            Active          = true;
        }

        /// <summary>
        /// Reuses an existing shake component or adds one, and restarts from the current position,
        /// or from the original one if a shake is still running.
        /// </summary>
        public static void ShakeBuild(GameObject go, float time, float power, float timeDec = 1f)
        {
            GameObjectShake shakeCpt = go.GetComponent<GameObjectShake>() ?? go.AddComponent<GameObjectShake>();
            shakeCpt.ShakeBuilding(time, power, timeDec, 1);
        }

        public static void ShakeBuildDamp(GameObject go, float time, float power, float timeDec = 1f)
        {
            GameObjectShake shakeCpt = go.GetComponent<GameObjectShake>() ?? go.AddComponent<GameObjectShake>();
            shakeCpt.ShakeBuilding(time, power, timeDec, 2);
        }
    }
}
