/*
 * Registers the Bellenor.HeadingEditor property editor with JSON as its stored value type, taking
 * its value editor from the injected factory.
 */
using Umbraco.Cms.Core.IO;
using Umbraco.Cms.Core.PropertyEditors;
using Umbraco.Cms.Core.Serialization;
using Umbraco.Extensions;

namespace Bellenor.Umbraco.HeadingEditor.Core.PropertyEditors;

[DataEditor("Bellenor.HeadingEditor", ValueType = ValueTypes.Json)]
public class HeadingDataEditor
    : DataEditor
{
    public HeadingDataEditor(
        IDataValueEditorFactory dataValueEditorFactory)
        : base(dataValueEditorFactory)
    {
    }
}
