/*
 * Dirt patch that a towel wipes away during instrument step 1. While the towel stays in the
 * trigger, contact time becomes this patch's progress for step 1. That progress fades the sprite
 * and is pushed into the container's averaged bar. At full progress the cure effect plays, and
 * once the container reports the step complete the towel is flagged as completed.
 */
using UnityEngine;

public class C_DirtCrocodile : C_Dirt
{
    [SerializeField]
    private SpriteRenderer mh_objDirtSprRend;
    [SerializeField]
    private float m_towelTimer;
    private float m_holdTowel;
    public override void f_StartDirt()
    {
        base.f_StartDirt();
    }

    public override void f_ResetDirt()
    {
        base.f_ResetDirt();
        m_holdTowel = 0;
        mh_objDirtSprRend.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        // Acts only when the instrument is a towel and the animal's current instrument step is 1.
        // Any other step ignores the contact.
        if (coll && coll.GetComponent<C_Instrument>() && f_CompareInstruments(coll, C_Enums.Item.Towel, 1))
        {
            if (coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(C_Enums.Item.Towel))
            {
                f_Clean(coll.GetComponent<C_Instrument>());
            }
        }
    }

    private bool f_CompareInstruments(Collider2D coll, C_Enums.Item instrumentNeeded, int step)
    {
        return coll.GetComponent<C_Instrument>().f_GetInstrumentType().Equals(instrumentNeeded) && C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep().Equals(step);
    }

    public void f_Clean(C_Instrument towel)
    {
        // Once this patch reaches 1, further contact does nothing. As a result the cure effect at
        // full alpha loss fires once per reset.
        if (f_GetProgressValue(1) < 1.0f)
        {
            // The accumulated value grows by deltaTime and InverseLerp measures it against
            // m_towelTimer, so with a timer of 2 the patch reaches 1 after 2 seconds of contact.
            m_holdTowel += Time.deltaTime;
            f_SetProgressValue(1, Mathf.InverseLerp(0, m_towelTimer, m_holdTowel));
            // The container recomputes the average over all patches. A single clean patch does not
            // complete the step while others are still dirty.
            f_GetDirtContainer().f_UpdateProgress(1);
            // Alpha is one minus progress, so a patch at 0.25 progress shows at 0.75 alpha.
            mh_objDirtSprRend.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - f_GetProgressValue(1));
            // InverseLerp clamps to 1, so alpha becomes exactly 0 on the frame the hold time
            // reaches m_towelTimer. While still fading, the towel sound restarts whenever it is
            // not playing.
            if (mh_objDirtSprRend.color.a == 0)
            {
                f_CureEffect();
            }
            else if (towel.f_GetAudioSource() && !towel.f_GetAudioSource().isPlaying)
            {
                towel.f_GetAudioSource().Play();
            }
            // Completion is judged over all patches, so the towel is flagged only after the last
            // dirty patch is cleaned.
            if (f_GetDirtContainer().f_GetStepState(1))
            {
                if (towel.f_GetIsCompletedState().Equals(false))
                {
                    towel.f_SetIsCompletedState(true);
                }
            }
        }
    }
}
