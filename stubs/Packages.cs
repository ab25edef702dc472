// Plain stand-in for Unity's packages that src/ names: UI, the event system, in-app purchasing (the billing stand-in),
// the standard assets' cross-platform input, and two namespaces that are named but not called.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }
            public void RemoveAllListeners() { listeners.Clear(); }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        // The pressed button, set before its onClick runs.
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;

        public Product(string id)
        {
            definition = new ProductDefinition { id = id };
        }
    }

    // The billing stand-in: a pack's button asks the store, which answers unpaid, so nothing is fulfilled.
    // Only a test's own call sets Paid; then the product is handed to onPurchaseComplete.
    public class IAPButton : MonoBehaviour
    {
        public static bool Paid { get; set; }
        public string productId;
        public Action<Product> onPurchaseComplete;

        public void Purchase()
        {
            if (!Paid)
            {
                Console.WriteLine("Store: " + productId + " not paid, nothing bought");
                return;
            }
            onPurchaseComplete(new Product(productId));
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal static class NamedOnly { }
}

namespace UnityEngine.Networking
{
    internal static class NamedOnly { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        // The on-screen joysticks' axes, set by the host.
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }
    }
}
