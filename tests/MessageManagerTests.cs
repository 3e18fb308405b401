/*
 * Three listeners are added on one key: two take an int and one takes nothing. Dispatches
 * differing in key, argument type and argument count are then checked against what was heard, in
 * order. Only int dispatches on that key reach the int listeners, and a listener removing itself
 * mid-dispatch does not stop the next one hearing it.
 */
using System.Collections.Generic;
using Xunit;

// The rules every level's messages rest on.
public class MessageManagerTests
{
    [Fact]
    public void ADispatchReachesOnlyItsOwnKeyAndFormAndAListenerMayLeaveWhileCalled()
    {
        List<string> heard = new List<string>();
        // once starts as null so the lambda can name its own variable when removing itself.
        System.Action<int> once = null;
        once = n =>
        {
            heard.Add("once " + n);
            MessageManager.Instance.RemoveListener(PanelOp.SelectLevel, once);
        };
        System.Action<int> always = n => heard.Add("always " + n);
        System.Action plain = () => heard.Add("plain");
        MessageManager.Instance.AddListener(PanelOp.SelectLevel, once);
        MessageManager.Instance.AddListener(PanelOp.SelectLevel, always);
        MessageManager.Instance.AddListener(PanelOp.SelectLevel, plain);

        MessageManager.Instance.Dispatch(ButtonOp.ButtonType.Right, 2);
        MessageManager.Instance.Dispatch(PanelOp.SelectLevel, "2");
        MessageManager.Instance.Dispatch(PanelOp.SelectLevel, 2);
        MessageManager.Instance.Dispatch(PanelOp.SelectLevel, 3);
        Assert.Equal(new[] { "once 2", "always 2", "always 3" }, heard);

        MessageManager.Instance.RemoveListener(PanelOp.SelectLevel, always);
        MessageManager.Instance.RemoveListener(PanelOp.SelectLevel, plain);
        MessageManager.Instance.Dispatch(PanelOp.SelectLevel);
        Assert.Equal(3, heard.Count);
    }
}
