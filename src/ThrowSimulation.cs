/*
 * Throws the Projectile from this object's position along a ballistic arc towards the target that
 * a BallPath value selects, with a random launch angle and a random offset around that target.
 * BallThrowing sets the aim first and then starts the flight coroutine, which integrates the arc
 * frame by frame. After landing, the coroutine moves this object to a fixed spot and deactivates
 * it.
 */
namespace homerun
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class ThrowSimulation : MonoBehaviour
    {
        public Transform[] Targets;
        public Vector3 Target;
        public Transform Projectile;

        private Transform myTransform;
        public float firingAngle = 45f;

        public float gravity = 9.8f;
        void Awake()
        {
            myTransform = transform;
        }

        void Start()
        {
        }

        public void BallThrowing(BallPath ball)
        {
            initSimulate(ball);
            StartCoroutine(SimulateProjectile());
        }

        private void initSimulate(BallPath ball)
        {
            // The enum value is used directly as an index, so Targets must be ordered to match
            // BallPath.
            Target = Targets[(int)ball].position;
            switch (ball)
            {
                case BallPath.HIT0:
                case BallPath.HIT1:
                case BallPath.HIT2:
                case BallPath.HIT3:
                case BallPath.HIT4:
                    // With integer arguments Random.Range excludes the maximum, so hits use 20 to
                    // 29 degrees and home runs and fouls use 35 to 44.
                    firingAngle = Random.Range(20,30);
                    break;
                case BallPath.HOMERUN0:
                case BallPath.HOMERUN1:
                case BallPath.HOMERUN2:
                case BallPath.HOMERUN3:
                case BallPath.HOMERUN4:
                    firingAngle = Random.Range(35, 45);
                    break;
                case BallPath.FOUL0:
                case BallPath.FOUL1:
                case BallPath.FOUL2:
                case BallPath.FOUL3:
                    firingAngle = Random.Range(35, 45);
                    break;
                default:
                    break;
            }

            float tempX = Random.Range(-10f, 10f);
            float tempZ = Random.Range(-10f, 10f);

            // The offset is up to 10 units on x and z; height is unchanged.
            Target = new Vector3(Target.x+tempX,Target.y,Target.z+tempZ);
        }
        
        IEnumerator SimulateProjectile()
        {
            Projectile.position = myTransform.position;

            float target_Distance = Vector3.Distance(Projectile.position, Target);

            // The range formula d = v² sin(2θ) / g solved for v², so the value here is a squared
            // speed, which is why Sqrt follows. For example, d 49, θ 45 and g 9.8 give 480.2, a
            // speed of about 21.9, Vx and Vy of about 15.5, and a flight of about 3.16 seconds.
            float projectile_VelocitySquared = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);

            float Vx = Mathf.Sqrt(projectile_VelocitySquared) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
            float Vy = Mathf.Sqrt(projectile_VelocitySquared) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);

            float flightDuration = target_Distance / Vx;

            // Translate works in local axes, so forward motion follows this facing.
            Projectile.rotation = Quaternion.LookRotation(Target - Projectile.position);

            float elapse_time = 0;

            while (elapse_time < flightDuration)
            {
                // Vertical speed drops by gravity times elapsed time, which bends the path into an
                // arc.
                Projectile.Translate(0, (Vy - (gravity * elapse_time)) * Time.deltaTime, Vx * Time.deltaTime);
                
                elapse_time += Time.deltaTime;

                yield return null;
            }
            transform.position = new Vector3(-0.09863615f, 0.8747182f,  -27.29033f);   

            gameObject.active = false;
        }
    }
}
