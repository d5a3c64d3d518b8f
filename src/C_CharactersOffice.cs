/// <summary>
/// Concrete C_Characters that adds nothing to the base animal start, reset and lookup.
/// </summary>
public class C_CharactersOffice : C_Characters
{
    public C_CharactersOffice()
    {

    }
}
