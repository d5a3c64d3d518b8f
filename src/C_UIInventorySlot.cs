/*
 * Drives one inventory slot. It slides the slot in and out along x, shows an item sprite and
 * answers clicks through IClick. A click counts only when the current animal's instrument step
 * equals this slot's number. In that case it hides the inventory, shows the item's tip and shrinks
 * the item, then tells C_Core which instrument was picked. A wrong click makes the slot matching
 * the current step shake instead. Each animation is a coroutine kept in a field, so it can be
 * stopped or guarded against starting twice, and the collider is turned off while animations run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class C_UIInventorySlot : MonoBehaviour, IClick {
    #region //  VARIABLES TO THIS CLASS
    // - References to gameobject in scene
    [SerializeField]
    C_UIInventory mc_Inventory;
    [SerializeField]
    SpriteRenderer mh_objThisSprRend;
    [SerializeField]
    Transform mh_objItemTransform;
    [SerializeField]
    Transform mh_objSlotTransform;
    [SerializeField]
    Sprite[] mm_ItemsSprites;
    [SerializeField]
    Collider2D mh_objThisCollider;
    [SerializeField]
    AnimationCurve mh_animShrink;
    [SerializeField]
    AnimationCurve mh_animShake;

    [SerializeField]
    int m_slotNumber;
    [SerializeField]
    float m_time;

    /// <summary>
    /// Item currently shown; reset to Fan and handed to C_Core when a click animation finishes.
    /// </summary>
    C_Enums.Item me_InstrumentType;
    /// <summary>
    /// Handles of running coroutines; null means idle, and f_Click and f_Shake use that as their
    /// guard.
    /// </summary>
    IEnumerator m_move;
    IEnumerator m_click;
    IEnumerator m_shake;
    #endregion

    #region //  MAIN METHODS
    public void f_StartSlot()
    {

    }

    public void f_ResetSlot()
    {
        // Stopping every coroutine and clearing the handles lets the null guards in f_Click and
        // f_Shake start fresh runs after a reset.
        StopAllCoroutines();
        m_move = null;
        m_click = null;
        m_shake = null;
        mh_objThisSprRend.sprite = null;
        me_InstrumentType = C_Enums.Item.Fan;
        mh_objItemTransform.localScale = Vector3.one;
        // The collider stays off until a later show move finishes.
        f_GetSlotCollider().enabled = false;
        // Only x is snapped to the hide point; y and z keep their current values.
        mh_objSlotTransform.position = new Vector3(mc_Inventory.f_GetHidePoint().position.x, mh_objSlotTransform.position.y, mh_objSlotTransform.position.z);
    }
    #endregion
    public Transform f_GetSlotTransform()
    {
        return mh_objSlotTransform;
    }

    public Collider2D f_GetSlotCollider()
    {
        return mh_objThisCollider;
    }

    #region //  MOVE
    public void f_Move(bool show)
    {
        // Restarting replaces any move in progress, so a show can interrupt a hide and begins from
        // wherever the slot is.
        if (m_move != null)
        {
            StopCoroutine(m_move);
        }
        m_move = move(show);
        StartCoroutine(m_move);
    }

    IEnumerator move(bool show)
    {
        // Rate that takes step from 0 to 1 over the inventory's move time; for example, a move
        // time of 0.5 gives 2 per second.
        float time = 1 / mc_Inventory.f_GetMoveTime();
        float step = 0;

        f_GetSlotCollider().enabled = false;

        Vector3 positionStart = Vector3.zero;
        Vector3 positionEnd = Vector3.zero;
        if (show == true)
        {
            // Showing works in local space toward local x = 0, while hiding works in world space
            // toward the hide point's world x.
            positionStart = f_GetSlotTransform().localPosition;
            positionEnd = new Vector3(0, positionStart.y, positionStart.z);

            C_Audio.f_PlayUI("InventorySlotShow");
        }
        else
        {
            positionStart = f_GetSlotTransform().position;
            positionEnd = new Vector3(mc_Inventory.f_GetHidePoint().position.x, positionStart.y, positionStart.z);

            C_Audio.f_PlayUI("InventorySlotHide");
        }

        while (step < 1)
        {
            step += Time.deltaTime * time;

            // Clamping to 1 makes the last frame land exactly on the end position and ends the
            // loop.
            step = step > 1 ? 1 : step;
            if (show == true)
            {
                f_GetSlotTransform().localPosition = Vector3.Lerp(positionStart, positionEnd, C_Math.Sinerp(0, 1, step));
            }
            else
            {
                f_GetSlotTransform().position = Vector3.Lerp(positionStart, positionEnd, C_Math.Coserp(0, 1, step));
            }

            yield return null;
        }

        // Only a finished show turns clicks back on; after a hide the slot stays unclickable.
        if (show)
        {
            f_GetSlotCollider().enabled = true;
        }

        m_move = null;
    }
    #endregion

    #region  //  SET SLOT
    public void f_SetSlot(C_Enums.Item item)
    {
        me_InstrumentType = item;

        mh_objThisSprRend.sprite = mm_ItemsSprites[(int)item];
    }
    #endregion

    #region  //  CLICK
    /// <summary>
    /// In interface IClick
    /// </summary>
    public void f_Click()
    {
        // Clicks are ignored while the shrink animation is running.
        if (m_click == null)
        {
            // On a wrong slot, the slot numbered with the current step shakes, not the one that
            // was clicked.
            if(f_CheckButton() == true)
            {
                C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory).f_Move(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep(), false);
                C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetTip(me_InstrumentType).f_SetState(true);

                m_click = Click();
                StartCoroutine(m_click);
            }
            else
            {
                ((C_UIInventory)C_Core.f_GetUIPanel().f_GetElement(C_Enums.UIElement.Inventory)).f_GetSlot(C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep()).f_Shake();
            }
        }
    }

    public IEnumerator Click()
    {
        float step = 0;
        float time = 1 / m_time;

        Vector3 startScale = new Vector3(1, 1, 1);
        Vector3 endScale = new Vector3(0, 0, 0);

        C_Audio.f_PlayUI("InventorySlotClick");

        // The collider is not restored after the shrink; the slot becomes clickable again only
        // through a later show move.
        mh_objThisCollider.enabled = false;

        while (step < 1)
        {
            step += Time.deltaTime * time;

            step = step > 1 ? 1 : step;

            mh_objItemTransform.localScale = Vector3.Lerp(startScale, endScale, mh_animShrink.Evaluate(step));

            yield return null;
        }

        // Reported only after the item has shrunk to zero scale.
        C_Core.f_ActionOnInstrumentClick(f_GetInstrumentType());

        m_click = null;
    }
    #endregion

    #region  //  SHAKE
    public void f_Shake()
    {
        // A shake never starts while another shake or a click animation is running.
        if(m_shake == null && m_click == null)
        {
            m_shake = Shake();
            StartCoroutine(m_shake);
        }
    }
    public IEnumerator Shake()
    {
        float step = 0;
        float time = 1 / m_time;

        // The item sways between local x -0.05 and 0.05 at y 0 and z -0.02, using the shake
        // curve's value as the blend factor.
        Vector3 startPos = new Vector3(-0.05f, 0f, -0.02f);
        Vector3 endPos = new Vector3(0.05f, 0f, -0.02f);

        C_Audio.f_PlayUI("WrongInventorySlot");

        mh_objThisCollider.enabled = false;

        while (step < 1)
        {
            step += Time.deltaTime * time;

            step = step > 1 ? 1 : step;

            mh_objItemTransform.localPosition = Vector3.Lerp(startPos, endPos, mh_animShake.Evaluate(step));

            yield return null;
        }

        // Unlike the click, a shake gives the slot its collider back when it ends.
        mh_objThisCollider.enabled = true;

        m_shake = null;
    }

    #endregion
    #region //  GETTERS
    public C_Enums.Item f_GetInstrumentType()
    {
        return me_InstrumentType;
    }

    public bool f_CheckButton()
    {
        // Example: at instrument step 2, only the slot numbered 2 returns true.
        if (C_Core.f_GetGameScenes().f_GetCurrentAnimalObject().f_GetCurrentInstrumentStep() == m_slotNumber)
        {
            return true;
        }
        return false;
    }
    #endregion
}
