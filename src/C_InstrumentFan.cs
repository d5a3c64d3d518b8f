using UnityEngine;

/// <summary>
/// Instrument fan class.
/// </summary>
public class C_InstrumentFan : C_Instrument
{
}
