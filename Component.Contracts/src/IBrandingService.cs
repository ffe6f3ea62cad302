/*
 * Contract returning a BrandColors value, holding primary and accent colors, without awaiting.
 */
using Component.Contracts.Models;

namespace Component.Contracts
{
    public interface IBrandingService
    {
        BrandColors GetBrandColors();
    }
}
