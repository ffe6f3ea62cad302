using Component.Contracts.Models;
using Mopups.Pages;

namespace Component.Core.MAUI.Models;

/// <summary>
/// A Mopups popup page seen as a contract popup page; two adapters of one page are equal.
/// </summary>
public sealed record PopupPageAdapter(PopupPage Page) : IPopupPage;
