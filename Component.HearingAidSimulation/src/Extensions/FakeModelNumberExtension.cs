/*
 * Exposes a string value through the Extension<string> base by handing it an IRepository<string>,
 * and adds no behaviour beyond that constructor.
 */
using System.Diagnostics.CodeAnalysis;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Extensions.Base;

namespace Component.HearingAidSimulation.Extensions;

[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:変数名の先頭は小文字にする必要があります", Justification = "Ignored")]
internal class FakeModelNumberExtension : Extension<string>, IModelNumberExtension
{
    public FakeModelNumberExtension(IRepository<string> repository) : base(repository)
	{
	}
}
