/*
 * Heading text with two integer levels: Level defaults to 1 and CssLevel to 0.
 */
namespace Bellenor.Umbraco.HeadingEditor.Core.Models
{
    public class HeadingModel
    {
        public string Heading { get; set; }
        public int CssLevel { get; set; }
        public int Level { get; set; } = 1;
    }
}
