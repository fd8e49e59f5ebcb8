namespace Common.Core.Interfaces
{
    /// <summary>
    /// What a brush or mask works on.
    /// </summary>
    public interface ILayout
    {
        uint ID { get; }
        string Name { get; }
    }
}
