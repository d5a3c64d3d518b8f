using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instrument class. Use to control each instruments in the Game.
/// </summary>
public class C_Instrument : MonoBehaviour, IPickable
{
    /// <summary>
    /// Instrument type.
    /// </summary>
    [SerializeField]
    private C_Enums.Item me_instrumentType;

    /// <summary>
    /// [this]. The instrument's transform.
    /// </summary>
    [SerializeField]
    private Transform mh_objThisTransf;

    /// <summary>
    /// The instrument's hide point.
    /// </summary>
    [SerializeField]
    private Transform mh_objHidePoint;

    /// <summary>
    /// [this]. The instrument's collider.
    /// </summary>
    [SerializeField]
    private Collider2D mh_objThisCollider;

    /// <summary>
    /// Instrument effect.
    /// </summary>
    [SerializeField]
    private C_InstrumentEffect mc_InstrumentEffect;

    /// <summary>
    /// Move speed.
    /// </summary>
    [SerializeField]
    private float m_speed;

    /// <summary>
    /// Shake time.
    /// </summary>
    [SerializeField]
    private float m_shakingTime;

    /// <summary>
    /// Fly animation speed.
    /// </summary>
    [SerializeField]
    private float m_flySpeed;

    /// <summary>
    /// [this]. The instrument's child transform.
    /// </summary>
    [SerializeField]
    private Transform mh_objThisChildTransf;

    /// <summary>
    /// Shake animation curve.
    /// </summary>
    [SerializeField]
    private AnimationCurve mh_objShakeAnimation;

    /// <summary>
    /// [this]. The instrument's audio source.
    /// </summary>
    [SerializeField]
    private AudioSource mh_objThisAudioSource;

    /// <summary>
    /// Use to store shake timer.
    /// </summary>
    private float m_shakeTimer;

    /// <summary>
    /// Check if the instrument state is releasing.
    /// </summary>
    private bool m_isReleasing;

    /// <summary>
    /// Check if the instrument state is hidden.
    /// </summary>
    private bool m_isHidden;

    /// <summary>
    /// Check if the instrument's state is completed
    /// </summary>
    private bool m_isCompleted;

    /// <summary>
    /// Check if the instrument is currently used.
    /// </summary>
    private bool m_isCurrentlyUsed;

    /// <summary>
    /// Show instrument C# coroutine.
    /// </summary>
    private System.Collections.IEnumerator m_show;

    /// <summary>
    /// Shake C# coroutine.
    /// </summary>
    private System.Collections.IEnumerator m_shake;

    /// <summary>
    /// Fly C# coroutine.
    /// </summary>
    private System.Collections.IEnumerator m_fly;

    /// <summary>
    /// Start the instrument effect
    /// </summary>
    public void f_StartInstrument()
    {
        // Plays or arms the effect only; it does not touch position, collider or state flags, so
        // call f_Show separately to bring the instrument into view.
        mc_InstrumentEffect.f_StartEffect();
    }

    /// <summary>
    /// Reset the instrument.
    /// </summary>
    public void f_ResetInstrument()
    {
        // Zeroing the timer keeps a wobble from firing at once when the instrument comes back;
        // Update only restarts counting once localPosition.y is exactly 0.
        m_shakeTimer = 0;

        // Reset state
        f_SetReleasingState(false);
        f_SetIsCompletedState(false);
        f_SetIsCurrentlyUsedState(false);

        // Reset position
        mh_objThisTransf.position = mh_objHidePoint.position;
        // Position is snapped straight to the hide point, so the hidden flag is set by hand here
        // rather than by the show coroutine, which sets it only when a hide animation finishes.
        f_SetIsHiddenState(true);

        // Reset audio
        if (f_GetAudioSource() != null)
        {
            // The audio source is null-checked only here; the Fan paths in f_AudioOnPick and
            // f_AudioOnRelease call Play and Stop without a check, so a Fan needs this source
            // assigned.
            f_GetAudioSource().Stop();
        }

        // Reset instrument effect.
        mc_InstrumentEffect.f_ResetEffect();
    }

    /// <summary>
    /// Pick this instrument.
    /// </summary>
    /// <param name="mousePosition">Mouse position.</param>
    public void f_Pick(Vector3 mousePosition)
    {
        // Setting this first stops Update from counting toward a new wobble while the instrument
        // is held; nothing in this class sets it back to false except f_ResetInstrument.
        f_SetIsCurrentlyUsedState(true);

        // Stop shake animation coroutine.
        if (m_shake != null)
        {
            // The field is cleared as well as the coroutine stopped, because Update only starts a
            // new wobble when m_shake is null; a stale reference would block wobbling for good.
            StopCoroutine(m_shake);
            m_shake = null;
        }

        // Reset rotation.
        f_GetTransform().localRotation = Quaternion.identity;

        // Play audio.
        f_AudioOnPick(me_instrumentType);

        // Trigger instrument effect
        switch (me_instrumentType)
        {
            // Only Fan, Cream and Mixture switch their effect on when picked; every other type
            // picks up with no effect call.
            case C_Enums.Item.Fan:
                mc_InstrumentEffect.f_TriggerEffect(true);
                break;

            case C_Enums.Item.Cream:
                mc_InstrumentEffect.f_TriggerEffect(true);
                break;

            case C_Enums.Item.Mixture:
                mc_InstrumentEffect.f_TriggerEffect(true);
                break;
        }
    }
     
    /// <summary>
    /// Carry the instrument.
    /// </summary>
    /// <param name="mousePosition">Mouse position.</param>
    public void f_Carry (Vector3 mousePosition)
    {
        // Mixture is held 0.25 units to the left of the pointer and every other tool 0.25 units
        // above it, so the tool is not hidden under the finger. Z is forced to -14 so the carried
        // tool sits in front of the scene.
        if (f_GetInstrumentType().Equals(C_Enums.Item.Mixture))
        {
            mh_objThisTransf.position = new Vector3(mousePosition.x - 0.25f, mousePosition.y, -14f);
        }
        else
        {
            mh_objThisTransf.position = new Vector3(mousePosition.x, mousePosition.y + 0.25f, -14f);
        }
    }

    /// <summary>
    /// Release the instrument.
    /// </summary>
    /// <param name="mousePosition">Mouse position.</param>
    public void f_Release (Vector3 mousePosition)
    {
        // This overload only plays the drop sound and turns the effect off; it runs no hit test
        // and never returns the tool, unlike the raycast overload.
        m_isReleasing = true;
        f_AudioOnRelease(me_instrumentType);

        // Trigger instrument effect
        switch (me_instrumentType)
        {
            case C_Enums.Item.Fan:
                mc_InstrumentEffect.f_TriggerEffect(false);
                break;

            case C_Enums.Item.Cream:
                mc_InstrumentEffect.f_TriggerEffect(false);
                break;

            case C_Enums.Item.Mixture:
                mc_InstrumentEffect.f_TriggerEffect(false);
                break;
        }
    }

    /// <summary>
    /// Release the instrument with raycast.
    /// </summary>
    /// <param name="raycastHit">Raycast hit.</param>
    public void f_Release (RaycastHit2D[] raycastHit)
    {
        // This overload plays no drop sound here; the sound comes later from the fly coroutine
        // when the tool is sent back, or not at all when a target accepts it. The raycastHit
        // argument is not read; f_Raycast casts again from the current position.
        m_isReleasing = true;

        // Trigger instrument effect
        switch (me_instrumentType)
        {
            case C_Enums.Item.Fan:
                mc_InstrumentEffect.f_TriggerEffect(false);
                break;

            case C_Enums.Item.Cream:
                mc_InstrumentEffect.f_TriggerEffect(false);
                break;

            case C_Enums.Item.Mixture:
                mc_InstrumentEffect.f_TriggerEffect(false);
                break;
        }

        // Must come after the effect is switched off, since f_Raycast may hand the collider to a
        // target or start the return flight.
        f_Raycast();
    }

    /// <summary>
    /// Use to get the instrument's child transform.
    /// </summary>
    /// <returns>The instrument's child's transform.</returns>
    public Transform f_GetChild()
    {
        return mh_objThisChildTransf;
    }

    /// <summary>
    /// Use to get the instrument's hide point.
    /// </summary>
    /// <returns>The instrument's hide point.</returns>
    public Transform f_GetHidePoint()
    {
        return mh_objHidePoint;
    }

    /// <summary>
    /// Use to get the instrument's Collider2D component.
    /// </summary>
    /// <returns>The instrument's Collider2D component.</returns>
    public Collider2D f_GetCollider()
    {
        return mh_objThisCollider;
    }

    /// <summary>
    /// Use to get the instrument's type.
    /// </summary>
    /// <returns>The instrument's type.</returns>
    public C_Enums.Item f_GetInstrumentType()
    {
        return me_instrumentType;
    }

    /// <summary>
    /// Use to get the instrument's isHidden state.
    /// </summary>
    /// <returns>The instrument's isHidden state.</returns>
    public bool f_GetIsHiddenState ()
    {
        return m_isHidden;
    }

    /// <summary>
    /// Use to set the instrument's isHidden state.
    /// </summary>
    /// <param name="state">State to be assigned</param>
    public void f_SetIsHiddenState (bool state)
    {
        m_isHidden = state;
    }

    /// <summary>
    /// Use to get instrument isCompleted state.
    /// </summary>
    /// <returns>True if the instrument's state is "completed", false if the instrument's state is "not completed".</returns>
    public bool f_GetIsCompletedState ()
    {
        return m_isCompleted;
    }

    /// <summary>
    /// Use to set instrument isCompleted state.
    /// </summary>
    /// <param name="state">State to be assigned.</param>
    public void f_SetIsCompletedState(bool state)
    {
        m_isCompleted = state;
    }

    /// <summary>
    /// Use to get instrument isCurrentlyUsed state.
    /// </summary>
    /// <returns>True if the instrument is currently used, false if the instrument is not currently used.</returns>
    public bool f_GetIsCurrentlyUsedState()
    {
        return m_isCurrentlyUsed;
    }

    /// <summary>
    /// Use to set instrument isCurrentlyUsed state.
    /// </summary>
    /// <param name="state">State to be assigned.</param>
    public void f_SetIsCurrentlyUsedState(bool state)
    {
        m_isCurrentlyUsed = state;
    }

    /// <summary>
    /// Use to show or hide the instrument
    /// </summary>
    /// <param name="isShow">True if the instrument is show, false if the instrumentis not show</param>
    public void f_Show (bool isShow)
    {
        // Stop show instrument coroutine.
        if (m_show != null)
        {
            // Restarting cancels a show or hide already in flight so two coroutines never move the
            // transform at once; the new one starts from wherever the old one stopped.
            StopCoroutine(m_show);
        }

        // Start coroutine.
        m_show = show(isShow);
        StartCoroutine(m_show);
    }

    /// <summary>
    /// Show or hide the instrument
    /// </summary>
    /// <param name="isShow">True if the instrument is show, false if the instrument is not show</param>
    /// <returns>IEnumerator</returns>
    public System.Collections.IEnumerator show(bool isShow)
    {
        float distance = 0f;
        
        // Set active or unactive state for the instrument boolean.
        if (isShow == true)
        {
            // On show the hidden flag clears at the start, so the instrument counts as visible
            // while it is still sliding in; the collider stays in its current state until arrival.
            m_isHidden = false;
        }
        // Set unactive state for the instrument collider.
        else
        {
            // On hide the collider goes off at once so the tool cannot be picked while it slides
            // away.
            mh_objThisCollider.enabled = false;
        }

        // Set target position.
        Vector3 pointTo;

        if (isShow == true)
        {
            // Visible rest point is the parent's origin; this is also what makes Update's
            // localPosition.y == 0 test true and lets the idle wobble start.
            pointTo = Vector3.zero;
        }
        else
        {
            pointTo = mh_objHidePoint.localPosition;
        }

        // Only x and y are compared, so a difference in z alone never keeps the loop running.
        distance = Vector2.Distance(mh_objThisTransf.localPosition, pointTo);

        while (distance > 1e-05f)
        {
            // Distance is measured before the move, so the loop runs one extra frame after arrival
            // before it exits.
            distance = Vector2.Distance(mh_objThisTransf.localPosition, pointTo);
            // MoveTowards never overshoots, so the loop ends; m_speed is in units per second, e.g.
            // 10 moves 0.16 units in a 16 ms frame. If m_speed is 0 or less and the target is not
            // reached, the loop never ends.
            mh_objThisTransf.localPosition = Vector3.MoveTowards(mh_objThisTransf.localPosition, pointTo, Time.deltaTime * m_speed);

            yield return null;
        }

        // Set active state for the instrument collider.
        if (isShow == true)
        {
            // The collider turns back on only after the slide finishes, so a tool cannot be
            // grabbed mid-animation.
            mh_objThisCollider.enabled = true;
        }
        // Set unactive or active state for the instrument boolean.
        else
        {
            m_isHidden = true;
        }

        // Clearing the field lets f_Show tell that no show is running.
        m_show = null;
    }

    /// <summary>
    /// Use to fly the instrument.
    /// </summary>
    /// <param name="isCompletedState">True if the instrument is completed, false if the instrument is not completed.</param>
    public void f_Fly (bool isCompletedState)
    {
        // Stop fly coroutine.
        if (m_fly != null)
        {
            // Restarting cancels an earlier flight so two flights never fight over the position.
            StopCoroutine(m_fly);
        }

        // Start coroutine.
        m_fly = fly(isCompletedState);
        StartCoroutine(m_fly);
    }

    /// <summary>
    /// Fly the instrument.
    /// </summary>
    /// <param name="isCompletedState">True if the instrument is completed, false if the instrument is not completed.</param>
    /// <returns>IEnumerator</returns>
    public System.Collections.IEnumerator fly (bool isCompletedState)
    {
        // Set unactive state for the instrument collider.
        mh_objThisCollider.enabled = false;

        // Set animation target position.
        Vector3 endPos;

        float distance;

        // Set target position when the instrument is completed.
        if (isCompletedState)
        {
            // A completed tool flies to its hide point in world space, keeping its current z so
            // the carry depth of -14 holds during the flight.
            endPos = new Vector3(f_GetHidePoint().position.x, f_GetHidePoint().position.y, f_GetTransform().position.z);
            distance = Vector2.Distance(f_GetTransform().position, endPos);

            // Fly animation
            while (distance > 1e-05f)
            {
                distance = Vector2.Distance(f_GetTransform().position, endPos);
                // The flight ends only when x and y are within 1e-05 of the target; if m_flySpeed
                // is 0 or less it never ends.
                f_GetTransform().position = Vector3.MoveTowards(f_GetTransform().position, endPos, Time.deltaTime * m_flySpeed);

                yield return null;
            }

            // Snapping to the full hide position also brings z back to the hide point's z after
            // the flight kept the carry depth.
            f_GetTransform().position = f_GetHidePoint().position;
            f_AudioOnRelease(me_instrumentType);
            // A completed tool stays hidden with its collider still off; only a later f_Show(true)
            // or a reset path restores it.
            m_isHidden = true;
        }
        
        // Set target position when the instrument is not completed.
        else
        {
            // An unfinished tool flies back to its local rest point (0, 0), keeping its local z
            // during the flight.
            endPos = new Vector3(0f, 0f, f_GetTransform().localPosition.z);
            distance = Vector2.Distance(f_GetTransform().localPosition, endPos);

            // Fly animation
            while (distance > 1e-05f)
            {
                distance = Vector2.Distance(f_GetTransform().localPosition, endPos);
                f_GetTransform().localPosition = Vector3.MoveTowards(f_GetTransform().localPosition, endPos, Time.deltaTime * m_flySpeed);

                yield return null;
            }

            // The final snap sets local z to 0 too, undoing the -14 carry depth.
            f_GetTransform().localPosition = Vector3.zero;
            f_AudioOnRelease(me_instrumentType);
            // Only the return path re-enables the collider, so an unfinished tool can be picked
            // again.
            mh_objThisCollider.enabled = true;
        }       

        m_fly = null;
    }

    /// <summary>
    /// Check the condition of the instrument when being droped.
    /// </summary>
    public void f_CheckOnRelease()
    {
        switch (me_instrumentType)
        {
            case C_Enums.Item.Fan:
                break;

            case C_Enums.Item.Cotton:
                break;

            case C_Enums.Item.Patch:
                break;
        }
    }

    /// <summary>
    /// Use to get instrument releasing state.
    /// </summary>
    /// <returns>The instrument's releasing state</returns>
    public bool f_GetReleasingState()
    {
        return m_isReleasing;
    }

    /// <summary>
    /// Use to set instrument releasing stae.
    /// </summary>
    /// <param name="state">State to be assigned</param>
    public void f_SetReleasingState(bool state)
    {
        m_isReleasing = state;
    }

    /// <summary>
    /// Use to get the instrument's transform.
    /// </summary>
    /// <returns>The instrument's transform.</returns>
    public Transform f_GetTransform()
    {
        return mh_objThisTransf;
    }

    /// <summary>
    /// Use to get collider instrument effect.
    /// </summary>
    /// <returns>The instrument's effect.</returns>
    public C_InstrumentEffect f_GetInstrumentEffect()
    {
        return mc_InstrumentEffect;
    }

    /// <summary>
    /// Throw raycast to check if there is the other instrument in the GameObject's position.
    /// </summary>
    public void f_Raycast()
    {
        // Set raycast for mouse position.
        RaycastHit2D[] raycastHit = Physics2D.BoxCastAll(f_GetTransform().position, f_GetCollider().bounds.size, 0f, Vector3.forward, 15f);

        // Looping each raycast hit.
        foreach (RaycastHit2D hit in raycastHit)
        {
            // The first hit that a target accepts ends the method, so the tool is handed to one
            // target at most and does not fly back.
            if (hit.collider && f_CheckComponent(hit.collider.gameObject))
            {
                return;
            }
        }

        // Return the instrument to the recent point if the instrument is not completed.
        f_Fly(m_isCompleted);
    }

    /// <summary>
    /// Use to check the object that raycasted by the instrument.
    /// </summary>
    /// <param name="obje">Raycast hit's gameobject.</param>
    public bool f_CheckComponent (GameObject obje)
    {
        // Acceptance depends on the current animal and its treatment step, numbered 0 to 5 per
        // animal. Only the listed tool type on the listed target component, with that step not yet
        // completed, is accepted; anything else returns false and the tool flies back.
        switch (C_Core.f_GetGameScenes().f_GetCurrentAnimalEnum())
        {
            // Penguin animation.
            case C_Enums.Animal.Pinguin:

                switch (C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep())
                {
                    // Wound.
                    case 0:
                        // For a Fan on an unfinished wound, false is returned on purpose, so the
                        // Fan flies back instead of being handed to the wound. Any other case
                        // falls through to false at the end as well.
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Fan))
                        {
                            // Checks whether the object has a C_Wound component
                            if (obje.GetComponent<C_Wound>())
                                if (!obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                                    return false;
                        }
                        break;

                    // Blod.
                    case 1:
                        // Cotton at this step is never handed over on release; both a match and a
                        // miss return false and the cotton flies back.
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Cotton) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            return false;
                        break;

                    // Remove wound.
                    case 2:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Patch) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                             // The target gets this instrument's collider and takes over from
                             // here; returning true keeps the tool where it was dropped, with no
                             // return flight.
                             f_ActivateInstrument(obje.GetComponent<C_Wound>());
                             return true;
                        }
                        break;

                    // Blood nose
                    case 3:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.PaperTowel) && obje.GetComponent<C_NosePinguin>() && !obje.GetComponent<C_NosePinguin>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_NosePinguin>());
                            return true;
                        }
                        break;

                    // Fix nose
                    case 4:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.NasalSpray) && obje.GetComponent<C_NosePinguin>() && !obje.GetComponent<C_NosePinguin>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_NosePinguin>());
                            return true;
                        }
                        break;

                    // Nose cream
                    case 5:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Cream) && obje.GetComponent<C_NosePinguin>() && !obje.GetComponent<C_NosePinguin>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_NosePinguin>());
                            return true;
                        }
                        break;
                }
                break;

            // Lion animation.
            case C_Enums.Animal.Lion:

                switch (C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep())
                {
                    // Bruise.
                    case 0:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Ice) && obje.GetComponent<C_Bruise>() && !obje.GetComponent<C_Bruise>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Bruise>());
                            return true;
                        }
                        break;

                    // Wound.
                    case 1:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Spray) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                    // Fix eye.
                    case 2:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Lens) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                    // Stitch.
                    case 3:
                        // Needle at this step always returns false, so it flies back; no hand-over
                        // happens on release.
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Needle) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            return false;
                        break;

                    // Remove plaster.
                    case 4:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Patch) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                    // Bones.
                    case 5:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.XRay) && obje.GetComponent<C_BonesLion>() && !obje.GetComponent<C_BonesLion>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_BonesLion>());
                            return true;
                        }
                        break;
                }
                break;

            // Hippo animation.
            case C_Enums.Animal.Hippo:

                switch (C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep())
                {
                    // Wound.
                    case 0:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Spray) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        } 
                        break;

                    // Wound.
                    case 1:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Cream) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                    // Fever.
                    case 2:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Thermometer) && obje.GetComponent<C_HeadHippo>() && !obje.GetComponent<C_HeadHippo>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_HeadHippo>());
                            return true;
                        }
                        break;

                    // Mixture.
                    case 3:
                        // Mixture at this step always returns false and flies back; no hand-over
                        // happens on release.
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Mixture) && obje.GetComponent<C_HeadHippo>() && !obje.GetComponent<C_HeadHippo>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            return false;
                        break;

                    // Heal nose.
                    case 4:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.PaperTowel) && obje.GetComponent<C_HeadHippo>() && !obje.GetComponent<C_HeadHippo>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_HeadHippo>());
                            return true;
                        }
                        break;

                    // Nose.
                    case 5:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.NasalSpray) && obje.GetComponent<C_HeadHippo>() && !obje.GetComponent<C_HeadHippo>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_HeadHippo>());
                            return true;
                        }
                        break;
                }
                break;

            // Giraffe animation.
            case C_Enums.Animal.Giraffe:

                switch (C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep())
                {
                    // Injured body.
                    case 0:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Syringe) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                    // Dip cotton.
                    case 1:
                        // For Cotton and Needle at these giraffe steps, release always ends in
                        // false and a return flight.
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Cotton) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            return false;
                        break;

                    // Needle fence.
                    case 2:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Needle) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            return false;
                        break;

                    // Remove patch.
                    case 3:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Patch) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                    // Xray leg.
                    case 4:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.XRay) && obje.GetComponent<C_BodyGiraffe>() && !obje.GetComponent<C_BodyGiraffe>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_BodyGiraffe>());
                            return true;
                        }
                        break;

                    // Splint.
                    case 5:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Splint) && obje.GetComponent<C_BodyGiraffe>() && !obje.GetComponent<C_BodyGiraffe>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_BodyGiraffe>());
                            return true;
                        }
                        break;
                }
                break;

            // Crocodile animation.
            case C_Enums.Animal.Crocodile:

                switch (C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep())
                {
                    // Remove gel.
                    case 0:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Tweezers) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                    // Clean body.
                    case 1:
                        // Towel on dirt always returns false here, so the towel flies back after
                        // release.
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Towel) && obje.GetComponent<C_Dirt>() && !obje.GetComponent<C_Dirt>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            return false;
                        break;

                    // Injured body.
                    case 2:
                        if (f_GetInstrumentType().Equals(C_Enums.Item.Syringe) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                        {
                            f_ActivateInstrument(obje.GetComponent<C_Wound>());
                            return true;
                        }
                        break;

                        // Spray wound.
                        case 3:
                            if (f_GetInstrumentType().Equals(C_Enums.Item.Spray) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            {
                                f_ActivateInstrument(obje.GetComponent<C_Wound>());
                                return true;
                            }
                            break;

                        // Remove patch.
                        case 4:
                            if (f_GetInstrumentType().Equals(C_Enums.Item.Patch) && obje.GetComponent<C_Wound>() && !obje.GetComponent<C_Wound>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            {
                                f_ActivateInstrument(obje.GetComponent<C_Wound>());
                                return true;
                            }
                        break;

                        // Bruise.
                        case 5:
                            if (f_GetInstrumentType().Equals(C_Enums.Item.Ice) && obje.GetComponent<C_Bruise>() && !obje.GetComponent<C_Bruise>().f_GetIsCompletedState(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()))
                            {
                                f_ActivateInstrument(obje.GetComponent<C_Bruise>());
                                return true;
                            }
                        break;
                }
                    break;
        }

        // Reached for any animal, step or tool with no accepting case, including animals not
        // listed above.
        return false;
    }

    /// <summary>
    /// Activate the instrument to the wound gameobject's function.
    /// </summary>
    /// <param name="gameObject">The wound gameobject.</param>
    private void f_ActivateInstrument (C_Wound gameObject)
    {
        // Each overload passes this tool's collider to the target's own f_OnRelease; what happens
        // to the tool after that is left to the target.
        gameObject.f_OnRelease(f_GetCollider());
    }

    /// <summary>
    /// Activate the instrument to the nose gameobject's function.
    /// </summary>
    /// <param name="gameObject">The wound nose.</param>
    private void f_ActivateInstrument (C_NosePinguin gameObject)
    {
        gameObject.f_OnRelease(f_GetCollider());
    }

    /// <summary>
    /// Activate the instrument to the bruise gameobject's function.
    /// </summary>
    /// <param name="gameObject">The bruise gameobject.</param>
    private void f_ActivateInstrument (C_Bruise gameObject)
    {
        gameObject.f_OnRelease(f_GetCollider());
    }

    /// <summary>
    /// Activate the instrument to the bones gameobject's function.
    /// </summary>
    /// <param name="gameObject">The bones gameobject.</param>
    private void f_ActivateInstrument(C_BonesLion gameObject)
    {
        gameObject.f_OnRelease(f_GetCollider());
    }

    /// <summary>
    /// Activate the instrument to the head gameobject's function.
    /// </summary>
    /// <param name="gameObject">The head gameobject.</param>
    private void f_ActivateInstrument(C_HeadHippo gameObject)
    {
        gameObject.f_OnRelease(f_GetCollider());
    }

    /// <summary>
    /// Activate the instrument to the body gameobjects function.
    /// </summary>
    /// <param name="gameObject">The body gameobject.</param>
    private void f_ActivateInstrument(C_BodyGiraffe gameObject)
    {
        gameObject.f_OnRelease(f_GetCollider());
    }

    /// <summary>
    /// Activate the instrument to the dirt gameobjects function.
    /// </summary>
    /// <param name="gameObject">The dirt gameobject.</param>
    private void f_ActivateInstrument (C_Dirt gameObject)
    {
        gameObject.f_OnRelease(f_GetCollider());
    }

    /// <summary>
    /// Use to start shake animation coroutine.
    /// </summary>
    private void f_Shake()
    {
        // Stop shake animation coroutine.
        if (m_shake != null)
        {
            StopCoroutine(m_shake);
        }

        // Start shake animation coroutine.
        m_shake = shake();
        StartCoroutine(m_shake);
    }

    /// <summary>
    /// Use to shake each instrument.
    /// </summary>
    /// <returns>Shake animation result</returns>
    private System.Collections.IEnumerator shake ()
    {
        float step = 0f;
        // Converts the wobble length into a rate: for m_shakingTime 0.5 the step grows by 2 per
        // second, so the wobble lasts half a second.
        float time = 1f / m_shakingTime;

        C_Audio.f_PlayFX("ItemShake");

        while (step < 1f)
        {
            step += Time.deltaTime * time;
            // Clamped to 1 so the curve is sampled no later than its end and the loop stops there.
            step = step > 1f ? 1f : step;

            // The curve picks a point between -15 and +15 degrees about z; a curve value of 0.5
            // gives 0 degrees.
            f_GetTransform().localRotation = Quaternion.Lerp(Quaternion.Euler(0f, 0f, -15f), Quaternion.Euler(0f, 0f, 15f), mh_objShakeAnimation.Evaluate(step));

            yield return null;
        }

        // Cleared so Update can schedule the next wobble.
        m_shake = null;
    }

    /// <summary>
    /// Unity's Update method is called every frame.
    /// </summary>
    private void Update ()
    {
        // Call the shake function.
        if (m_isCurrentlyUsed == false)
        {
            // An exact float comparison: the wobble timer only runs once show or fly has snapped
            // the tool back to local y = 0.
            if (f_GetTransform().localPosition.y == 0f)
            {
                m_shakeTimer += Time.deltaTime;

                // A wobble starts after 4 seconds of idle time at rest and never while one is
                // already running; a reset or pick-up clears the count.
                if (m_shakeTimer >= 4f && m_shake == null)
                {
                    m_shakeTimer = 0f;

                    f_Shake();
                }
            }
        }
    }

    /// <summary>
    /// Play certain audio on pick up based on its instrument type.
    /// </summary>
    /// <param name="instrumentType">Instrument type.</param>
    private void f_AudioOnPick (C_Enums.Item instrumentType)
    {
        switch (instrumentType)
        {
            case C_Enums.Item.Cotton:
                C_Audio.f_PlayFX("CottonPickUp");
                break;

            case C_Enums.Item.Fan:
                C_Audio.f_PlayFX("FanPickUp");
                // The Fan starts a looping sound on its own audio source here; f_AudioOnRelease
                // stops it again.
                f_GetAudioSource().Play();
                break;

            case C_Enums.Item.Ice:
                C_Audio.f_PlayFX("IcePickUp");
                break;

            case C_Enums.Item.Thermometer:
                C_Audio.f_PlayFX("ThermometerPickUp");
                break;

            case C_Enums.Item.PaperTowel:
                C_Audio.f_PlayFX("PaperTowelPickUp");
                break;

            default:
                C_Audio.f_PlayFX("ItemPickUp");
                break;
        }
    }

    /// <summary>
    /// Play certain audio on drop based on its instrument type.
    /// </summary>
    /// <param name="instrumentType">Instrument type.</param>
    private void f_AudioOnRelease (C_Enums.Item instrumentType)
    {
        switch (instrumentType)
        {
            case C_Enums.Item.Fan:
                // Stops the Fan sound that started on pick-up; this also runs when the Fan ends a
                // return flight.
                f_GetAudioSource().Stop();
                C_Audio.f_PlayFX("FanPutDown");
                break;

            case C_Enums.Item.Ice:
                C_Audio.f_PlayFX("IcePutDown");
                break;

            default:
                C_Audio.f_PlayFX("ItemPutDown");
                break;
        }
    }

    /// <summary>
    /// Use to get instrument audiosource.
    /// </summary>
    /// <returns>The instrument's audio source.</returns>
    public AudioSource f_GetAudioSource ()
    {
        return mh_objThisAudioSource;
    }
}
