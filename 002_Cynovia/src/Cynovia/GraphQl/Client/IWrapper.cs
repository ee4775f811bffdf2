namespace Cynovia.GraphQl.Client
{
    /// <summary>
    /// Marks a class that gives the shape of a response's data.
    /// </summary>
    public interface IWrapper
    {
    }
}
