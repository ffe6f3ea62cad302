namespace DRALADEX.Maui;

#pragma warning disable CS1591

[global::System.Runtime.CompilerServices.CompilerGenerated]
public partial class Resource : _Microsoft.Android.Resource.Designer.Resource {
}
#pragma warning restore CS1591
