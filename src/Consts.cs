/// <summary>
/// Assembly metadata constants.
/// </summary>
internal static class Consts
{
    public const string Version = "1.1.0.0";
    public const string Copyright = "Copyright © Solribex 2016";
    public const string Product = "Solribex";
    public const string Title = "Solribex (.NET 4.5)";
}
