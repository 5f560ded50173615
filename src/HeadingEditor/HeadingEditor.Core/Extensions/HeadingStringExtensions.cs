/*
 * String extension: true only for text containing a non-whitespace character.
 */
namespace Umbraco.Extensions;

public static class HeadingStringExtensions
{
    public static bool IsNotNullOrWhiteSpace(this string value) => !string.IsNullOrWhiteSpace(value);
}
