/*
 * Checks MsgDispatcher's static register, send and logout calls. Each test uses its own message
 * name, so receivers registered by another test are not reached. The handlers record into calls,
 * and each test compares that list with the exact calls expected, in order.
 */
using System.Collections.Generic;
using MyFramework;
using Xunit;

public class MsgDispatcherTests : IMsgSender, IMsgReceiver
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this list starts empty in every one.
    /// </summary>
    private readonly List<string> calls = new List<string>();

    private void First(params object[] args) { calls.Add("first:" + args[0]); }

    private void Second(params object[] args) { calls.Add("second:" + args[0]); }

    private void Once(params object[] args)
    {
        calls.Add("once");
        // Logs itself out during its own dispatch. The test below shows First still runs on that
        // same send, and Once is gone by the next send.
        MsgDispatcher.LogoutLogicMsg(this, "test.once", Once);
    }

    [Fact]
    public void EveryReceiverIsCalledInOrderWithTheValues()
    {
        MsgDispatcher.RegisterLogicMsg(this, "test.order", First);
        MsgDispatcher.RegisterLogicMsg(this, "test.order", Second);
        MsgDispatcher.SendLogicMsg(this, "test.order", 7);
        Assert.Equal(new[] { "first:7", "second:7" }, calls);
    }

    [Fact]
    public void LogoutWithAnEqualDelegateRemovesOnlyThatReceiver()
    {
        MsgDispatcher.RegisterLogicMsg(this, "test.logout", First);
        MsgDispatcher.RegisterLogicMsg(this, "test.logout", Second);
        // This is a new delegate over the same method and target, so the removal matches by
        // equality rather than by the registered instance.
        MsgDispatcher.LogoutLogicMsg(this, "test.logout", new VoidDelegate.WithParams(First));
        MsgDispatcher.SendLogicMsg(this, "test.logout", "x");
        Assert.Equal(new[] { "second:x" }, calls);
    }

    [Fact]
    public void AHandlerMayLogItselfOutWhileItRuns()
    {
        MsgDispatcher.RegisterLogicMsg(this, "test.once", Once);
        MsgDispatcher.RegisterLogicMsg(this, "test.once", First);
        MsgDispatcher.SendLogicMsg(this, "test.once", 1);
        MsgDispatcher.SendLogicMsg(this, "test.once", 2);
        Assert.Equal(new[] { "once", "first:1", "first:2" }, calls);
    }

    [Fact]
    public void SendingWithNoReceiverDoesNothing()
    {
        Assert.Null(Record.Exception(() => MsgDispatcher.SendLogicMsg(this, "test.nobody", null)));
    }
}
