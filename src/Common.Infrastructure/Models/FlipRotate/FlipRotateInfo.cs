namespace Common.Infrastructure.Models.FlipRotate
{
    /// <summary>
    /// The orientation of the image that a brush works on.
    /// </summary>
    public class FlipRotateInfo
    {
    }
}
