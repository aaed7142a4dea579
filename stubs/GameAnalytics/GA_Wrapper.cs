// Stand-in for the GameAnalytics Unity SDK's native wrapper (GameAnalyticsSDK.Wrapper.GA_Wrapper, not
// rebuilt): the calls the game's GA_* event classes make (the GameAnalytics facade stand-in hands each
// event to them). Nothing is sent: each event is kept in Events, in order, with the class that called
// the wrapper, and logged with Debug.Log. Events, RecordedEvent and Reset are host-only (not the SDK's
// own surface).
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK.Wrapper
{
    public static class GA_Wrapper
    {
        /// <summary>One analytics event as the SDK would have sent it.</summary>
        public class RecordedEvent
        {
            /// <summary>"design", "progression", "resource", "business" or "error".</summary>
            public string Kind;
            /// <summary>Progression status, resource flow type, error severity or business currency; null for design events.</summary>
            public string Status;
            /// <summary>Design event id; progression levels joined by ':'; resource "currency:itemType:itemId"; business "itemType:itemId"; error message.</summary>
            public string Name;
            /// <summary>Design value, progression score, resource or business amount; null when none was given.</summary>
            public double? Value;
            /// <summary>Business only: "cartType receipt store signature" as given; null otherwise.</summary>
            public string Detail;
            /// <summary>The class whose code called the wrapper (the game's GA_Design, GA_Progression...).</summary>
            public string Caller;

            public override string ToString()
            {
                return Kind + (Status != null ? " [" + Status + "]" : "") + " " + Name
                    + (Value.HasValue ? " = " + Value.Value : "") + (Detail != null ? " (" + Detail + ")" : "");
            }
        }

        /// <summary>Host-only: every event since the last Reset, oldest first.</summary>
        public static readonly List<RecordedEvent> Events = new List<RecordedEvent>();

        /// <summary>Host-only: forgets the recorded events.</summary>
        public static void Reset() { Events.Clear(); }

        public static void AddDesignEvent(string eventName) { Record("design", null, eventName, null, null); }

        public static void AddDesignEvent(string eventName, float eventValue) { Record("design", null, eventName, eventValue, null); }

        public static void AddProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
        {
            Record("progression", progressionStatus.ToString(), Levels(progression01, progression02, progression03), null, null);
        }

        public static void AddProgressionEventWithScore(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score)
        {
            Record("progression", progressionStatus.ToString(), Levels(progression01, progression02, progression03), score, null);
        }

        public static void AddResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Record("resource", flowType.ToString(), currency + ":" + itemType + ":" + itemId, amount, null);
        }

        public static void AddBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Record("business", currency, itemType + ":" + itemId, amount, cartType);
        }

        public static void AddBusinessEventWithReceipt(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string store, string signature)
        {
            Record("business", currency, itemType + ":" + itemId, amount, cartType + " " + receipt + " " + store + " " + signature);
        }

        public static void AddErrorEvent(GAErrorSeverity severity, string message)
        {
            Record("error", severity.ToString(), message, null, null);
        }

        static string Levels(string progression01, string progression02, string progression03)
        {
            string levels = progression01;
            if (!string.IsNullOrEmpty(progression02)) levels += ":" + progression02;
            if (!string.IsNullOrEmpty(progression03)) levels += ":" + progression03;
            return levels;
        }

        static void Record(string kind, string status, string name, double? value, string detail)
        {
            // Frame 0 is Record, 1 the wrapper's Add* call, 2 its caller.
            string caller = new System.Diagnostics.StackFrame(2).GetMethod().DeclaringType.Name;
            var recorded = new RecordedEvent { Kind = kind, Status = status, Name = name, Value = value, Detail = detail, Caller = caller };
            Events.Add(recorded);
            Debug.Log("GameAnalytics: " + recorded);
        }
    }
}
