/*
 * A link together with its width and height, as a plain settable data model.
 */
namespace Common.Web.DataModels
{
    public class ContentResponseData
    {
        public string Link { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
