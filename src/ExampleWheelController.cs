/*
 * Spins a Rigidbody about its local X axis with the up and down arrow keys and feeds the scaled
 * spin rate to a material's _MotionAmount property.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    private Rigidbody m_Rigidbody;

    public float acceleration;
    public Renderer motionVectorRenderer;

    private void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the angular speed cap so the wheel can spin faster than the default limit.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // An X angular velocity of -20 gives 0.2. After the clamp to ±0.25, any speed beyond 25
        // looks the same.
        float motion = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motion, -0.25f, 0.25f));
        }
    }

    static class Uniforms
    {
        /// <summary>
        /// The shader property ID is looked up once and reused every frame.
        /// </summary>
        internal readonly static int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
