/*
 * Drives an ambulance back and forth between two edge points, repeating without end, and keeps an
 * audio object at the vehicle's x and y. f_Start plays the idle clip and starts a trip. Each trip
 * waits a second and drives to edge point 1. It then waits again, turns 180° around y and drives
 * back to edge point 0, then clears its handle and starts the next trip. f_Reset stops the trip
 * and puts the vehicle back at edge point 0, facing forward. The m_move handle is shared state
 * that keeps at most one trip coroutine running.
 */
using UnityEngine;

public class C_AmbulanceVehicle : MonoBehaviour
{
    [SerializeField] private Animator mh_AmbulanceAnimator;
    [SerializeField] private Transform mh_ThisTransform;
    [SerializeField] private Transform[] mmh_EdgePoints;
    [SerializeField] private Transform mh_objAmbulanceAudio;
    [SerializeField] private float m_speed;
    /// <summary>
    /// Handle of the running trip; null means no trip is running, which f_MoveAmbulance needs
    /// before it will start one.
    /// </summary>
    private System.Collections.IEnumerator m_move;

    #region Main
    public void f_Start()
    {
        mh_AmbulanceAnimator.Play("Idle");
        f_MoveAmbulance();
    }
    public void f_Reset()
    {
        // The running trip is stopped and its handle cleared, so f_MoveAmbulance starts a fresh trip.
        if (m_move != null)
        {
            StopCoroutine(m_move);
        }
        m_move = null;
        mh_ThisTransform.localPosition = mmh_EdgePoints[0].localPosition;
        mh_ThisTransform.localRotation = Quaternion.identity;
        mh_AmbulanceAnimator.StopPlayback();
    }
    #endregion

    #region Move
    public void f_MoveAmbulance()
    {
        // Calls made while a trip is stored do nothing, so a second trip never runs alongside the
        // first.
        if (m_move == null)
        {
            m_move = moveAmbulance();
            StartCoroutine(m_move);
        }
    }

    public System.Collections.IEnumerator moveAmbulance()
    {
        // Only x and y follow the vehicle; the audio object's own z is kept.
        mh_objAmbulanceAudio.position = new Vector3(mh_ThisTransform.position.x, mh_ThisTransform.position.y, mh_objAmbulanceAudio.position.z);
        yield return new WaitForSeconds(1f);
        mh_ThisTransform.localRotation = Quaternion.identity;
        float distance = Vector2.Distance(mh_ThisTransform.localPosition, mmh_EdgePoints[1].localPosition);

        // Distance is measured before each step, so the loop exits one frame after the vehicle has
        // reached the point.
        while (distance > 0.00001f)
        {
            distance = Vector2.Distance(mh_ThisTransform.localPosition, mmh_EdgePoints[1].localPosition);
            // MoveTowards works on Vector2, so storing the result into localPosition sets local z
            // to 0 on every frame of the drive.
            mh_ThisTransform.localPosition = Vector2.MoveTowards(mh_ThisTransform.localPosition, mmh_EdgePoints[1].localPosition, Time.smoothDeltaTime * m_speed);
            mh_objAmbulanceAudio.position = new Vector3(mh_ThisTransform.position.x, mh_ThisTransform.position.y, mh_objAmbulanceAudio.position.z);
            yield return null;
        }
        
        yield return new WaitForSeconds(1f);
        // The 180° turn around y mirrors the vehicle for the drive back to edge point 0.
        mh_ThisTransform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        distance = Vector2.Distance(mh_ThisTransform.localPosition, mmh_EdgePoints[0].localPosition);

        while (distance > 0.00001f)
        {
            distance = Vector2.Distance(mh_ThisTransform.localPosition, mmh_EdgePoints[0].localPosition);
            mh_ThisTransform.localPosition = Vector2.MoveTowards(mh_ThisTransform.localPosition, mmh_EdgePoints[0].localPosition, Time.smoothDeltaTime *  m_speed);
            mh_objAmbulanceAudio.position = new Vector3(mh_ThisTransform.position.x, mh_ThisTransform.position.y, mh_objAmbulanceAudio.position.z);
            yield return null;
        }
       
        // The handle must be null before f_MoveAmbulance is called, or its null check would refuse
        // to start the next trip.
        m_move = null;
        f_MoveAmbulance();
    }
    #endregion
}
