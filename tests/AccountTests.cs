using System;
using System.Collections.Generic;
using ByteDance.Union;
using ByteDance.Union.LightGameSdkHelper;
using Xunit;

[Collection("Melravan SDK")]
public class AccountTests : SdkHost
{
    readonly List<object[]> answers = new List<object[]>();

    void Answer(bool ok, object result)
    {
        answers.Add(new[] { ok, result });
    }

    void Answer(bool ok, object first, object second)
    {
        answers.Add(new[] { ok, first, second });
    }

    [Fact]
    public void LoginGivesAVisitorThatBindsAndSwitchGivesAnotherUser()
    {
        sdk.Account_Login = true;
        Frames(3);
        Assert.True(MelravanSdkUtils.IsAccoutModuleAvailable());

        MelravanSdkUtils.AccountLogin(Answer);
        LGUser visitor = (LGUser)answers[0][1];
        Assert.Equal(true, answers[0][0]);
        Assert.Same(visitor, MelravanSdkUtils.GetUser());
        Assert.True(MelravanSdkUtils.IsVisitor());

        MelravanSdkUtils.AccountBind(Answer);
        Assert.Equal(new object[] { true, visitor }, answers[1]);
        Assert.False(MelravanSdkUtils.IsVisitor());

        MelravanSdkUtils.AccountSwitch(Answer);
        Assert.Equal(true, answers[2][0]);
        Assert.NotEqual(visitor.userId, MelravanSdkUtils.GetUser().userId);
    }

    [Fact]
    public void ABindWithNobodyLoggedInAnswersTheSdksError()
    {
        sdk.Account_Login = true;
        Frames(3);

        MelravanSdkUtils.AccountBind(Answer);

        Assert.Equal(false, answers[0][0]);
        Assert.Equal(LightGameSDK.NotLoggedIn, ((LGSDKBaseResult)answers[0][1]).code);
        Assert.Null(MelravanSdkUtils.GetUser());
    }

    [Fact]
    public void RealNameVerifiesTheLoggedInUserAndChecksItsState()
    {
        sdk.Account_Login = sdk.Account_RealName = true;
        Frames(3);
        MelravanSdkUtils.RealNameVerified(Answer);
        Assert.Equal(false, answers[0][0]);

        MelravanSdkUtils.AccountLogin(Answer);
        LightGameSDK.RealNameDialogAdult = true;
        MelravanSdkUtils.RealNameCheck(Answer);
        MelravanSdkUtils.RealNameVerified(Answer);
        MelravanSdkUtils.RealNameCheck(Answer);
        LightGameSDK.RealNameDialogAdult = false;

        Assert.Equal(new object[] { true, false, false }, answers[2]);
        Assert.Equal(true, answers[3][0]);
        Assert.Equal(new object[] { true, true, true }, answers[4]);
    }
}
