/*
 * Turns stored values of the Bellenor.HeadingEditor property into HeadingModel objects. Source
 * values are first normalised to a JSON string: blank input becomes a default model, and text that
 * is not a JSON object or array is wrapped as the heading text. ConvertIntermediateToObject then
 * deserialises that string, and the XPath path returns it unchanged.
 */
using Umbraco.Cms.Core.Models.PublishedContent;
using Umbraco.Cms.Core.PropertyEditors;
using Umbraco.Extensions;
using Bellenor.Umbraco.HeadingEditor.Core.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Bellenor.Umbraco.HeadingEditor.Core.PropertyConverters;

public class HeadingValueConverter : IPropertyValueConverter
{
    public object ConvertIntermediateToObject(IPublishedElement owner, IPublishedPropertyType propertyType, PropertyCacheLevel referenceCacheLevel, object inter, bool preview)
    {
        // Handle null or empty values
        var stringValue = inter?.ToString() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(stringValue))
        {
            return null;
        }

        // Deserialize JSON data into HeadingModel
        return JsonConvert.DeserializeObject<HeadingModel>(stringValue);
    }

    public object ConvertIntermediateToXPath(IPublishedElement owner, IPublishedPropertyType propertyType, PropertyCacheLevel referenceCacheLevel, object inter, bool preview)
    {
        // Return string representation for XPath usage
        return inter?.ToString();
    }

    public object ConvertSourceToIntermediate(
        IPublishedElement owner,
        IPublishedPropertyType propertyType,
        object source,
        bool preview)
    {
        var stringValue = source?.ToString();
        if (string.IsNullOrWhiteSpace(stringValue))
        {
            // A blank source still yields a model, serialised as
            // {"Heading":null,"CssLevel":0,"Level":1}, so the object step returns a HeadingModel
            // rather than null.
            return JsonConvert.SerializeObject(new HeadingModel());
        }

        // If the value is not valid JSON, wrap it in a HeadingModel structure
        if (!IsValidJson(stringValue))
        {
            // For example, the text Welcome becomes a model with Heading set to Welcome, Level 1
            // and CssLevel 0.
            return JsonConvert.SerializeObject(new HeadingModel
            {
                Heading = stringValue,
                Level = 1,
                CssLevel = 0
            });
        }

        // Otherwise return as is
        return stringValue;
    }

    public PropertyCacheLevel GetPropertyCacheLevel(
        IPublishedPropertyType propertyType)
        => PropertyCacheLevel.Element;

    public Type GetPropertyValueType(
        IPublishedPropertyType propertyType)
        => typeof(HeadingModel);

    /// <summary>
    /// Equals here is ordinal and case-sensitive, so the alias must match the DataEditor attribute
    /// exactly.
    /// </summary>
    public bool IsConverter(IPublishedPropertyType propertyType) => 
        propertyType.EditorAlias.Equals("Bellenor.HeadingEditor");

    public bool? IsValue(object value, PropertyValueLevel level)
        => level switch
        {
            PropertyValueLevel.Source => value != null ? (value as string)?.IsNotNullOrWhiteSpace() ?? true : false,
            PropertyValueLevel.Inter => null, // let the infra decide
            PropertyValueLevel.Object => null, // let the infra decide
            _ => throw new NotSupportedException($"Invalid level: {level}")
        };

    // Helper method to check if a string is valid JSON
    private static bool IsValidJson(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        value = value.Trim();
        // Only text wrapped in braces or brackets is parsed, so bare JSON such as 42 or "x" is
        // treated as plain text and wrapped as a heading.
        if ((value.StartsWith("{") && value.EndsWith("}")) || // For object
            (value.StartsWith("[") && value.EndsWith("]")))   // For array
        {
            // Any parse failure, not only a reader error, reports the text as non-JSON.
            try
            {
                JToken.Parse(value);
                return true;
            }
            catch (JsonReaderException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        return false;
    }
}
