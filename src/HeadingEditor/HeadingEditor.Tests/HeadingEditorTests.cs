/*
 * Unit tests for the heading editor package cover four things: how the value converter parses
 * stored values, how it checks for an empty value, the editor alias it answers to and the
 * composer's registration. They also check the package manifest on disk. Dependencies such as the
 * property type, the builder and the value editor factory are Moq mocks set up with only the
 * member each test reads. The converter is called with null property types, so parsing must work
 * without them.
 */
using Bellenor.Umbraco.HeadingEditor.Core.Composers;
using Bellenor.Umbraco.HeadingEditor.Core.Models;
using Bellenor.Umbraco.HeadingEditor.Core.PropertyConverters;
using Bellenor.Umbraco.HeadingEditor.Core.PropertyEditors;
using Moq;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using Umbraco.Cms.Core.DependencyInjection;
using Umbraco.Cms.Core.Models.PublishedContent;
using Umbraco.Cms.Core.PropertyEditors;
using Xunit;

namespace Bellenor.Umbraco.HeadingEditor.Core.Tests;

public class HeadingEditorTests
{
    private readonly HeadingValueConverter _converter = new();

    [Theory]
    [InlineData("""{"heading":"Our story","level":2,"cssLevel":3}""", 2, 3)]
    [InlineData("Our story", 1, 0)]
    public void Converter_ReadsStoredValue(string source, int level, int cssLevel)
    {
        var inter = _converter.ConvertSourceToIntermediate(null, null, source, false);
        var model = (HeadingModel)_converter.ConvertIntermediateToObject(null, null, PropertyCacheLevel.Element, inter, false);
        Assert.Equal(("Our story", level, cssLevel), (model.Heading, model.Level, model.CssLevel));
    }

    [Fact]
    public void Converter_EmptySourceIsNoValue()
    {
        Assert.False(_converter.IsValue(null, PropertyValueLevel.Source));
        // Text made only of whitespace counts as no value, just like null.
        Assert.False(_converter.IsValue(" ", PropertyValueLevel.Source));
        Assert.True(_converter.IsValue("Our story", PropertyValueLevel.Source));
    }

    [Fact]
    public void DataEditor_AliasIsTheOneTheConverterAnswersTo()
    {
        var alias = new HeadingDataEditor(Mock.Of<IDataValueEditorFactory>()).Alias;
        Assert.True(_converter.IsConverter(Mock.Of<IPublishedPropertyType>(t => t.EditorAlias == alias)));
        Assert.False(_converter.IsConverter(Mock.Of<IPublishedPropertyType>(t => t.EditorAlias == "Umbraco.TextBox")));
    }

    [Fact]
    public void Composer_AppendsTheConverter()
    {
        var converters = new PropertyValueConverterCollectionBuilder();
        // The mocked builder returns a real collection builder, so Has can see what Compose
        // appended to it.
        new HeadingEditorComposer().Compose(Mock.Of<IUmbracoBuilder>(b => b.WithCollectionBuilder<PropertyValueConverterCollectionBuilder>() == converters));
        Assert.True(converters.Has<HeadingValueConverter>());
    }

    [Fact]
    public void Manifest_OffersTheDataEditorWithAnElementThatExists()
    {
        // Walks four folders up from the test output directory to reach the Core project's wwwroot
        // in the source tree.
        var wwwroot = Path.Combine(AppContext.BaseDirectory, "../../../../HeadingEditor.Core/wwwroot");
        var ui = JObject.Parse(File.ReadAllText(Path.Combine(wwwroot, "App_Plugins/HeadingEditor/umbraco-package.json")))["extensions"][0];
        Assert.Equal(new HeadingDataEditor(Mock.Of<IDataValueEditorFactory>()).Alias, (string)ui["meta"]["propertyEditorSchemaAlias"]);
        // The element path is joined by plain string concatenation, so it must begin with a slash
        // to resolve under wwwroot.
        Assert.True(File.Exists(wwwroot + ui["element"]));
    }
}
