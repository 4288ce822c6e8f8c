namespace Windy.Transformations
{
    /// <summary>
    /// Drops a matching item; it produces no output.
    /// </summary>
    public interface IVoidTransformRule<in TKey>
        : ITransformRule<TKey>
    {
    }
}
