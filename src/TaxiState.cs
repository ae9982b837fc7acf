/// <summary>
/// Two states of a taxi: free to hire, or hired.
/// </summary>
public enum TaxiState
{
    FreeToHire,
    Hired
}
