using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiProtocol.Core.Models;

namespace FapiProtocol.Tests;

public class FapiModelTests
{
    private static FapiData Item(int? errorCode) => new FapiRequestData
    {
        Identity = new FapiIdentity { Service = 3, Identifier = "Gain" },
        ErrorCode = errorCode,
        RequestStream = [1, 2],
        AnswerStream = [0]
    };

    [Fact]
    public void GetErrorCode_ReturnsTheFirstNonzeroCodeInEnumerationOrder_OrZero()
    {
        var request = new FapiRequest();
        request.Data.Add(1, new FapiDataSet { Data = [Item(null), Item(0)] });
        Assert.Equal(0, request.GetErrorCode());

        request.Data.Add(2, new FapiDataSet { Data = [Item(0), Item(5), Item(7)] });
        request.Data.Add(3, new FapiDataSet { Data = [new FapiData { ErrorCode = 9 }] });

        Assert.Equal(5, request.GetErrorCode());
    }

    [Fact]
    public void FapiServiceDto_EqualByIdAndVersion_HashesAlike_WhateverTheName()
    {
        var discovered = new FapiServiceDto("", 12, new Version(2, 1));
        var named = new FapiServiceDto("AuxMode", 12, new Version(2, 1));

        Assert.Equal(discovered, named);
        Assert.Single(new[] { discovered, named }.Distinct());
        Assert.NotEqual(discovered, new FapiServiceDto("", 12, new Version(2, 2)));
    }
}
