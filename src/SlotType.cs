/// <summary>
/// Symbols 0 to 12 are Regular; 13 and up are Bonus, the symbol that LineItem counts for free spins.
/// </summary>
public enum SlotType
{
    Regular,
    Bonus
}
