using UnityEngine;

/// <summary>
/// Base for per-tool effects. Every method here does nothing, so a tool without a subclass with
/// overrides still has to have one assigned; C_Instrument calls it without a null check.
/// </summary>
public class C_InstrumentEffect : MonoBehaviour
{
    /// <summary>
    /// Start instrument effect.
    /// </summary>
    public virtual void f_StartEffect ()
    {
    }

    /// <summary>
    /// Reset instrument effect.
    /// </summary>
    public virtual void f_ResetEffect ()
    {
    }

    /// <summary>
    /// Trigger the instrument effect.
    /// </summary>
    /// <param name="state">True when the instrument is picked, false when it is released.</param>
    public virtual void f_TriggerEffect (bool state)
    {
    }
}
