/// <summary>
/// A car model, as the server data numbers it; also the index of the model's visuals.
/// </summary>
public enum ModelID
{
    Model0,
    Model1,
    Model2
}
