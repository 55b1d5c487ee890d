namespace ObteMex.Framework
{
    /// <summary>
    /// Marker of every service that the ServiceProvider holds.
    /// </summary>
    public interface IService
    {
    }
}
