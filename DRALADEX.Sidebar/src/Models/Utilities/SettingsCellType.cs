namespace DRALADEX.Sidebar.Models.Utilities;

/// <summary>
/// Settings cell type.
/// </summary>
public enum SettingsCellType
{
    /// <summary>
    /// None.
    /// </summary>
    None,

    /// <summary>
    /// Only text.
    /// </summary>
    OnlyText,
    /// <summary>
    /// Text and switch
    /// </summary>
    TextAndSwitch,
    /// <summary>
    /// Text and switch and image
    /// </summary>
    TextImageAndSwitch,
    /// <summary>
    /// Text and text
    /// </summary>
    TextAndText,
    /// <summary>
    /// Image text and image
    /// </summary>
    ImageTextAndImage,
    /// <summary>
    /// Text and image
    /// </summary>
    TextAndImage,
    /// <summary>
    /// Text details and image
    /// </summary>
    TextDetailsAndImage,
    /// <summary>
    /// Text three image.
    /// </summary>
    TextTextAndImage,
    /// <summary>
    /// Text with 2 images 
    /// </summary>
    TextWithTwoImage,
    /// <summary>
    /// Text image text image.
    /// </summary>
    TextImageTextImage,
    /// <summary>
    /// Image text image image.
    /// </summary>
    ImageTextImageImage,
    /// <summary>
    /// SvgImageText And Image
    /// </summary>
    SvgImageTextAndImage,
    /// <summary>
    /// SvgImageTextImageImage.
    /// </summary>
    SvgImageTextImageImage,
    /// <summary>
    /// SvgImageTextBadgeAndImage.
    /// </summary>
    SvgImageTextBadgeAndImage,
    /// <summary>
    /// TextBadgeAndImage.
    /// </summary>
    TextBadgeAndImage,
    /// <summary>
    /// SelectableTextAndImage
    /// </summary>
    SelectableTextAndImage
}
