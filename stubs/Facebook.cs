// Stand-in for the Facebook SDK's canvas payments (billing) and its example menu base: no payment is made,
// and every Pay answers unpaid.
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult { string RawResult { get; } }
    public interface IPayResult : IResult { }
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        public static class Canvas
        {
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax,
                string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback) =>
                callback?.Invoke(new Unpaid { RawResult = "{\"product\":\"" + product + "\",\"quantity\":" + quantity + ",\"status\":\"unpaid\"}" });
        }
    }

    class Unpaid : IPayResult { public string RawResult { get; set; } }
}

namespace Facebook.Unity.Example
{
    /// <summary>The IMGUI menu base: GetGui runs on each OnGUI.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        protected abstract void GetGui();
        protected void OnGUI() => GetGui();
        protected void LabelAndTextField(string label, ref string text) => text = GUILayout.TextField(text);
        protected bool Button(string label) => GUILayout.Button(label);
        protected void HandleResult(IResult result) => Debug.Log("result: " + result.RawResult);
    }
}
