namespace Component.Branding.Maui;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Java.Interop.Tools.Generators.Resources", "0.9.3")]
public partial class Resource : global::_Microsoft.Android.Resource.Designer.Resource
{
}
