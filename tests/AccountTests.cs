/*
 * Checks MelravanSdkUtils account and real-name calls against the in-memory LightGameSDK, stepping
 * frames because most answers come on a later one. answers keeps each callback's arguments in
 * arrival order, so an index in an assert names the nth answer.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;
using ByteDance.Union.LightGameSdkHelper;
using Xunit;

/// <summary>
/// Tests in one xUnit collection run one at a time, which these tests need because the SDK's state
/// is static and shared.
/// </summary>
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
        Frames(1);
        LGUser visitor = (LGUser)answers[0][1];
        Assert.Equal(true, answers[0][0]);
        Assert.Same(visitor, MelravanSdkUtils.GetUser());
        Assert.True(MelravanSdkUtils.IsVisitor());

        MelravanSdkUtils.AccountBind(Answer);
        Frames(1);
        Assert.Equal(new object[] { true, visitor }, answers[1]);
        Assert.False(MelravanSdkUtils.IsVisitor());

        MelravanSdkUtils.AccountSwitch(Answer);
        Frames(1);
        Assert.Equal(true, answers[2][0]);
        Assert.NotEqual(visitor.userId, MelravanSdkUtils.GetUser().userId);
    }

    [Fact]
    public void ABindWithNobodyLoggedInAnswersTheSdksErrorAndALoginFromThatCallbackIsAnswered()
    {
        sdk.Account_Login = true;
        Frames(3);

        LGUser userAfterFailedBind = null;
        MelravanSdkUtils.AccountBind((ok, result) =>
        {
            Answer(ok, result);
            userAfterFailedBind = MelravanSdkUtils.GetUser();
            MelravanSdkUtils.AccountLogin(Answer);
        });
        // The first frame delivers the bind failure, whose callback starts a login that the second
        // frame answers.
        Frames(2);

        Assert.Equal(false, answers[0][0]);
        Assert.Equal(LightGameSDK.NotLoggedIn, ((LGSDKBaseResult)answers[0][1]).code);
        Assert.Null(userAfterFailedBind);
        Assert.Equal(new object[] { true, MelravanSdkUtils.GetUser() }, answers[1]);
    }

    [Fact]
    public void RealNameVerifiesTheLoggedInUserAndChecksItsStateAndARetryFromItsCallbackIsAnswered()
    {
        sdk.Account_Login = sdk.Account_RealName = true;
        Frames(3);
        // Nobody is logged in yet, so this request fails within the call. By the asserts, its
        // callback logs in, gets a state check answered at once with false, false, and asks again,
        // which this time goes to the dialog.
        MelravanSdkUtils.RealNameVerified((ok, result) =>
        {
            Answer(ok, result);
            MelravanSdkUtils.AccountLogin(Answer);
            MelravanSdkUtils.RealNameCheck(Answer);
            MelravanSdkUtils.RealNameVerified(Answer);
        });
        LightGameSDK.RealNameDialogAdult = true;
        // This frame answers the queued login first, then the dialog with adult true, which is why
        // the dialog's answer is the fourth.
        Frames(1);
        MelravanSdkUtils.RealNameCheck(Answer);
        // The flag is static, so it is set back for the tests that follow.
        LightGameSDK.RealNameDialogAdult = false;

        Assert.Equal(false, answers[0][0]);
        Assert.Equal(new object[] { true, false, false }, answers[1]);
        Assert.Equal(new object[] { true, true }, answers[3]);
        Assert.Equal(new object[] { true, true, true }, answers[4]);
    }
}
