using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Internals.Accessory;
using FapiProtocol.Core.Internals;
using SHS.SAT.Fitting.DeviceAccess.FapiSerializer;
using System.Numerics;
using System.Runtime.CompilerServices;
using RENBEVIA.Foundation.Locator.Basic;

namespace FapiProtocol.Core
{
    internal static class FapiProtocolBase
    {
        /// <summary>
        /// Registers the platform-independent factories as singletons. It also keeps the linker
        /// references below reachable from Init.
        /// </summary>
        public static void RegisterCoreClasses(IBasicServiceCollection serviceCollection)
        {
            serviceCollection.RegisterSingleton<IFapiAccessoryArgsFactory, FapiAccessoryArgsFactory>();
            serviceCollection.RegisterSingleton<IFapiCommunicationFactory, FapiCommunicationFactory>();
            serviceCollection.RegisterSingleton<IFapiProtocolFunctionFactory, FapiProtocolFunctionFactory>();
            serviceCollection.RegisterSingleton<IFapiErrorCodeParser, FapiErrorCodeParser>();
            serviceCollection.RegisterSingleton<IFapiSettingViewerFactory, FapiSettingViewerFactory>();
            serviceCollection.RegisterSingleton<IFapiRequestGeneratorFactory, FapiRequestGeneratorFactory>();

            // This will force the compiler to include the neccessary methods for builder.Encode
            // builder.Encode uses emit code which cannot be analysed by the linker
            //
            // Method list can easily be retrieved in mono by using
            // mono --aot=llvm-only/full --print-methods yourbinary.dll
            LinkerPleaseInclude();
        }

        /// <summary>
        /// The results are never used. The calls exist only so the linker sees these Complex
        /// overloads, including both operand orders of the double/Complex mixes. Removing one can
        /// strip a method that is reached only through reflection at runtime and fail there instead
        /// of at build time.
        /// </summary>
        private static void LinkerPleaseInclude()
        {
            // Class System.Numerics.Complex is used by the FAPI framework via reflection,
            // so the linker must keep these methods
            var addResult = Complex.Add(1, (Complex)1);
            var substractResult = Complex.Subtract(1, (Complex)1);
            var multiply1Result = Complex.Multiply(1, (Complex)1);
            var divideResult = Complex.Divide(1, (Complex)1);

            addResult = Complex.Add((Complex)1, 1);
            substractResult = Complex.Subtract((Complex)1, 1);
            multiply1Result = Complex.Multiply((Complex)1, 1);
            divideResult = Complex.Divide((Complex)1, 1);

            var powerResult = Complex.Pow((Complex)1, 1);
            var abstractResult = Complex.Abs((Complex)1);
            var log10Result = Complex.Log10((Complex)1);
            var logResult = Complex.Log((Complex)1, 1);
        }
    }
}
