using System.Text;
using System.Xml.Linq;
using Helpers;
namespace BluePrismCnv.Business.BluePrism.Models;
/// <summary>
///     A bounding box of a screen element or the whole application window.
/// </summary>
/// <param name="X">The x position of the top left corner of the bounding box.</param>
/// <param name="Y">The y position of the top left corner of the bounding box.</param>
/// <param name="Width">The width of the bounding box (from <see cref="X" />).</param>
/// <param name="Height">The height of the bounding box (from <see cref="Y" />).</param>
public record Display(int X, int Y, int? Width, int? Height)
{
    public static Display Create(XElement xElement)
    {
        var x = int.Parse(XmlHelper.GetAttribute(xElement, "x"));
        var y = int.Parse(XmlHelper.GetAttribute(xElement, "y"));
        // Width and height are optional and are null when their attribute is absent. A missing x
        // or y makes int.Parse throw.
        int? width = XmlHelper.GetAttribute(xElement, "w")?.Let(int.Parse);
        int? height = XmlHelper.GetAttribute(xElement, "h")?.Let(int.Parse);
        return new(x, y, width, height);
    }
    public bool? IsContain(in Display display)
    {
        // Without a full size, containment is unknown, so null is returned instead of false.
        if (Width is null || Height is null) return null;
        // Only the argument's top-left corner is tested, against half-open ranges. With X=10 and
        // Width=5, x from 10 to 14 is accepted, but 15 is not.
        return (
            X <= display.X &&
            display.X < X + Width &&
            Y <= display.Y &&
            display.Y < Y + Height
        );
    }
    public override string ToString()
    {
        var b = new StringBuilder();
        _ = b.Append(nameof(Display));
        _ = b.Append(" { ");
        if (PrintMembers(b)) b.Append(' ');
        _ = b.Append('}');
        return b.ToString();
    }
}
