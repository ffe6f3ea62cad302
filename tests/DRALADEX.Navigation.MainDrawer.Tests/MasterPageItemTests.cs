using Microsoft.Maui.Graphics;

namespace DRALADEX.Navigation.MainDrawer.Tests;

public class MasterPageItemTests
{
    [Fact]
    public void Selecting_SwapsTheIconAndNotifiesOnlyOnARealChange()
    {
        var item = new MasterPageItem(null, "home.png", "home_selected.png", "Home", false, Colors.Black, null);
        var changed = new List<string>();
        item.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        item.IsSelected = true;
        item.IsSelected = true;

        Assert.Equal("home_selected.png", item.IconSource);
        Assert.Equal(new[] { nameof(MasterPageItem.IsSelected), nameof(MasterPageItem.IconSource) }, changed);
        item.IsSelected = false;
        Assert.Equal("home.png", item.IconSource);
    }
}
