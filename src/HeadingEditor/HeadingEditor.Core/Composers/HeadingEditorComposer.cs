/*
 * Adds HeadingValueConverter to Umbraco's property value converters during composition, so heading
 * properties are published as HeadingModel objects.
 */
using Umbraco.Cms.Core.Composing;
using Umbraco.Cms.Core.DependencyInjection;
using Umbraco.Cms.Core.Notifications;
using Bellenor.Umbraco.HeadingEditor.Core.PropertyConverters;

namespace Bellenor.Umbraco.HeadingEditor.Core.Composers
{
    public class HeadingEditorComposer : IComposer
    {
        public void Compose(IUmbracoBuilder builder) 
            => builder.PropertyValueConverters().Append<HeadingValueConverter>();
    }
}
