/*
 * Base class for the runtime inspector's value viewers. It keeps the SerializeValue being shown,
 * loads the shared GUISkin once, and provides the GUILayout helpers that subclasses call from
 * OnGUI. Field text and foldout states are stored in dictionaries keyed by integer control ids, so
 * a caller must pass the same id on every GUI pass to keep its state. Ids come from GetHashCode,
 * which gives each instance a value from a static counter; subclasses build child ids by adding
 * small offsets to it. The static helpers read mSkin, so Initialize must run on some viewer before
 * any of them draws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class DefaultViewer : IUnityGUI, IValueViewer {

    public delegate void GUIDelegate();

    #region Public

    /// <summary>
    /// Shared by every viewer; it is loaded from Resources on the first Initialize call and not
    /// reloaded afterwards.
    /// </summary>
    public static GUISkin mSkin;

    /// <summary>
    /// Both values are computed once, when the class is first used, from the screen width at that
    /// moment. At 1280 pixels wide, SPACING is 64 and MAX_WIDTH is 384. Later resolution changes do
    /// not update them.
    /// </summary>
    public static int SPACING = (int)( Screen.width * 0.05f);
    public static float MAX_WIDTH = Screen.width * 0.3f;

    /// <summary>
    /// Open or closed state of each foldout, keyed by control id and shared across all viewers, so
    /// two foldouts given the same id open and close together.
    /// </summary>
    private static Dictionary<int, bool> mFoldCache = new Dictionary<int, bool>(10);
    private static string mLastFocus = string.Empty;
    private static float mSpacing = SPACING;
    /// <summary>
    /// These are the only characters StringField keeps when it filters a numeric field: the ten
    /// digits, the decimal point or comma, the minus sign and the exponent's 'E' and '+'.
    /// </summary>
    private static char[] mValueChars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.', ',', '-', 'E', '+' };

    public virtual SerializeValue target
    {
        get
        {
            return mValue;
        }
    }
    public virtual bool enabled
    {
        get
        {
            return mIsEnabled;
        }
        set
        {
            mIsEnabled = value;
        }
    }
    public virtual bool readonlyValue
    {
        get
        {
            return mIsValueReadonly;
        }
        set
        {
            mIsValueReadonly = value;
        }
    }

    public virtual void Initialize(SerializeValue pValue, IValueViewer pParent = null)
    {
        if (mSkin == null)
        {
            mSkin = Resources.Load("RuntimeInspector/InspectorSkin", typeof(GUISkin)) as GUISkin;
        }
        mValue = pValue;
    }
    public virtual void OnGUI()
    {
    }
    /// <summary>
    /// Draws a labelled text box whose edited text is stored in mSTRCache under pID. It returns the
    /// caller's value, except on a GUI pass where the current event was used, when it returns the
    /// typed text instead. Because the box shows the cached text, a pValue that changes after the
    /// id's first call does not replace the text on screen. A pWidth at or below zero lets the
    /// layout size the box.
    /// </summary>
    public string StringField(float pIndent, string pLabel, string pValue, int pID, bool pIsValue = false, bool pIsReadOnly = false, float pWidth = -1)
    {
        
        if (mSTRCache == null)
        {
            mSTRCache = new Dictionary<int, string>(10);
        }

        // A null value is treated as empty, so the cache never holds null.
        if (pValue == null)
        {
            pValue = string.Empty;
        }
        // Only the first call for an id seeds the cache; later calls keep whatever the user has
        // typed.
        if (!mSTRCache.ContainsKey(pID))
        {
            mSTRCache.Add(pID, pValue);
        }

        // Numeric fields have their incoming text reduced to the characters in mValueChars; for
        // example "12a.5" becomes "12.5". mLastTest is static, so this filter runs at most once
        // every 0.2 seconds across all viewers.
        if (pIsValue && (Time.time - mLastTest) > 0.2f)
        {
            mTmpToArray = pValue.ToCharArray();
            mLastTest = Time.time;
            int l = mTmpToArray.Length;
            int k = mValueChars.Length;
            bool matches = false;
            char c = '0';
            mSTRBuilder = new StringBuilder(100);
            for (int i = 0; i < l;i++)
            {
                c = mTmpToArray[i];
                matches = false;
                for (int j = 0; j < k; j++)
                {
                    if (c == mValueChars[j])
                    {
                        matches = true;
                        break;
                    }
                }
                if (matches)
                {
                    mSTRBuilder.Append(c);
                }
            }
            pValue = mSTRBuilder.ToString();
            forceUpdate = true;
        }
        val = pValue;

        GUILayout.BeginHorizontal();
        {
            if (pIndent > 0)
            {
                GUILayout.Space(pIndent);
            }
            GUILayout.Label(pLabel, mSkin.label, GUILayout.MaxWidth(MAX_WIDTH));
            // The choice of box depends on the incoming value's length, not the cached text: 99
            // characters or fewer gives a one-line TextField, and 100 or more gives a TextArea.
            if (pValue.Length < 100)
            {
                if (!pIsReadOnly)
                {
                    if (pWidth <= 0)
                    {
                        val = GUILayout.TextField(mSTRCache[pID], mSkin.textField);
                    }
                    else
                    {
                        val = GUILayout.TextField(mSTRCache[pID], mSkin.textField, GUILayout.Width(pWidth));
                    }
                }
                else
                {
                    // Read-only fields show the value itself, not the cached text.
                    GUILayout.Label(pValue, mSkin.label);
                }
            }
            else
            {
                if (!pIsReadOnly)
                {
                    if (pWidth <= 0)
                    {
                        val = GUILayout.TextArea(mSTRCache[pID], mSkin.textArea);
                    }
                    else
                    {
                        val = GUILayout.TextArea(mSTRCache[pID], mSkin.textArea, GUILayout.Width(pWidth));
                    }
                }
                else
                {
                    GUILayout.Label(pValue, mSkin.textArea);
                }
            }
        }
        GUILayout.EndHorizontal();
        forceUpdate = false;
        // A used event means a control, such as this text box, consumed the input on this pass, so
        // the typed text is returned. Otherwise the caller's (possibly filtered) value is
        // returned, while the cache still keeps the typed text for the next pass.
        if (Event.current.type == EventType.Used)
        {
            forceUpdate = true;
        }
        if (forceUpdate)
        {
            mSTRCache[pID] = val;
            return val;
        }
        mSTRCache[pID] = val;
        return pValue;
    }
    /// <summary>
    /// Edits a float through StringField with numeric filtering. Text that does not parse, such as
    /// an empty box or a lone "-", leaves pFloat unchanged. The read-only branch only draws the
    /// value and returns pFloat.
    /// </summary>
    public float FloatField(float pIndent, string pLabel, float pFloat, int pID, bool pIsReadOnly = false, float pWidth = -1)
    {
        if (!pIsReadOnly)
        {
            float parse = pFloat;
            if (float.TryParse(StringField(pIndent, pLabel, pFloat.ToString(), pID, true, pIsReadOnly, pWidth), out parse))
            {
                return parse;
            }
            return pFloat;
        }
        else
        {
            StringField(pIndent, pLabel, pFloat.ToString(), pID, true, true, pWidth);
            return pFloat;
        }
    }
    /// <summary>
    /// Works like FloatField for integers. Text such as "1.5" passes the filter but fails
    /// int.TryParse, so pInt is returned.
    /// </summary>
    public int IntField(float pIndent, string pLabel, int pInt, int pID, bool pIsReadOnly = false, float pWidth = -1)
    {
        if (!pIsReadOnly)
        {
            int parse = pInt;
            if (int.TryParse(StringField(pIndent, pLabel, pInt.ToString(), pID, true, pIsReadOnly, pWidth), out parse))
            {
                return parse;
            }
            return pInt;
        }
        else 
        {
            StringField(pIndent, pLabel, pInt.ToString(), pID, true, true, pWidth);
            return pInt;
        }
    }
    /// <summary>
    /// Runs pDelegate inside a vertical group shifted right by pIndent pixels, so everything it
    /// lays out shares that indent.
    /// </summary>
    public static void RenderWithIndent(int pIndent, GUIDelegate pDelegate)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Space(pIndent);
        GUILayout.BeginVertical();
        {
            pDelegate();
        }
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
    }
    /// <summary>
    /// Steps an index through pLabels with first, previous, next and last buttons, and returns the
    /// new index. Previous stops at 0 and next stops at pLabels.Length - 1; for example, index 2 of
    /// 3 labels stays 2 after "&gt;". pCurrentIndex must already be a valid index into pLabels,
    /// because the label between the buttons is read with it.
    /// </summary>
    public static int StringList(string pLabel, string[] pLabels, int pCurrentIndex, float pIndent = 0)
    {
        GUILayout.BeginHorizontal();
        {
            if (pIndent > 0) 
            {
                GUILayout.Space(pIndent);
            }
            GUILayout.Label(pLabel, mSkin.label, GUILayout.MaxWidth(MAX_WIDTH));
            if (GUILayout.Button("<<", mSkin.button, GUILayout.MaxWidth(30)))
            {
                pCurrentIndex = 0;
            }
            if (GUILayout.Button("<", mSkin.button, GUILayout.MaxWidth(20)))
            {
                pCurrentIndex--;
                if (pCurrentIndex < 0)
                {
                    pCurrentIndex = 0;
                }
            }
            GUILayout.Label(pLabels[pCurrentIndex], mSkin.label);
            if (GUILayout.Button(">", mSkin.button, GUILayout.MaxWidth(20)))
            {
                pCurrentIndex++;
                if (pCurrentIndex >= pLabels.Length)
                {
                    pCurrentIndex = pLabels.Length - 1;
                }
            }
            if (GUILayout.Button(">>", mSkin.button, GUILayout.MaxWidth(30)))
            {
                pCurrentIndex = pLabels.Length - 1;
            }
        }
        GUILayout.EndHorizontal();
        return pCurrentIndex;
    }
    /// <summary>
    /// Records which button or edit Navigator saw, plus the clamped index it computed.
    /// </summary>
    public struct NavigateResult
    {
        public eNavigate navigation;
        public int index;
    }
    public enum eNavigate
    {
        MoveFirst,Previous,SetIndex,Next,MoveLast,Add,Delete,Nothing
    }
    /// <summary>
    /// pCount is the element count. The returned index is clamped to
    /// 0..pCount-1, so a count of 0 yields -1.
    /// </summary>
    public static NavigateResult Navigator(int pCurrentIndex, int pCount)
    {
        NavigateResult navigate = new NavigateResult();
        navigate.navigation = eNavigate.Nothing;
        // The buttons are checked in order and each one sets navigation, so if more than one
        // fired, the last wins. Add and Delete leave the index alone; the caller acts on them.
        GUILayout.BeginHorizontal(mSkin.box);
        {
            if (GUILayout.Button("<<", mSkin.button))
            {
                navigate.navigation = eNavigate.MoveFirst;
                pCurrentIndex = 0;
            }
            if (GUILayout.Button("<", mSkin.button, GUILayout.MinHeight(20)))
            {
                navigate.navigation = eNavigate.Previous;
                pCurrentIndex--;
            }

            int parse = 0;
            // The box shows a 1-based position. A typed number is converted back to a 0-based
            // index and reported as SetIndex only when it differs, so typing 4 gives index 3; text
            // that does not parse changes nothing.
            if (int.TryParse(GUILayout.TextField((pCurrentIndex + 1).ToString(), mSkin.textField), out parse))
            {
                parse--;
                if (pCurrentIndex != parse)
                {
                    navigate.navigation = eNavigate.SetIndex;
                    pCurrentIndex = parse;
                }
            }

            GUILayout.Label("/" + pCount, mSkin.label);
            if (GUILayout.Button(">", mSkin.button, GUILayout.MinHeight(20)))
            {
                navigate.navigation = eNavigate.Next;
                pCurrentIndex++;
            }

            if (GUILayout.Button(">>", mSkin.button, GUILayout.MinHeight(20)))
            {
                navigate.navigation = eNavigate.MoveLast;
                pCurrentIndex = pCount - 1;
            }
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("+", mSkin.button, GUILayout.MinHeight(20)))
            {
                navigate.navigation = eNavigate.Add;
            }
            if (GUILayout.Button("-", mSkin.button, GUILayout.MinHeight(20)))
            {
                navigate.navigation =eNavigate.Delete;
            }

        }
        GUILayout.EndHorizontal();
        // With 3 elements at index 2, ">" gives 3, which is clamped back to 2; "<" at index 0
        // gives -1, which is clamped to 0.
        if (pCurrentIndex < 0)
        {
            pCurrentIndex = 0;
        }
        else if (pCurrentIndex >= pCount)
        {
            pCurrentIndex = pCount - 1;
        }
        navigate.index = pCurrentIndex;
        return navigate;
    }

    /// <summary>
    /// A foldout starts closed the first time its id is seen. Its toggle state is written back on
    /// each pass, so it persists across frames.
    /// </summary>
    public static bool Foldout(string pLabel, int pControlId)
    {
        if (!mFoldCache.ContainsKey(pControlId))
        {
            mFoldCache.Add(pControlId, false);
        }
        mTmpBool = GUILayout.Toggle(mFoldCache[pControlId], pLabel, mSkin.GetStyle("foldout"), GUILayout.MinWidth(MAX_WIDTH));
        mFoldCache[pControlId] = mTmpBool;
        return mTmpBool;
    }

    #endregion
    #region HashCode
    int mId = 0;
    /// <summary>
    /// Lazily gives each instance a distinct id from a static counter that steps by 5000: the first
    /// viewer to ask gets 5000, the second 10000. The gap leaves room for the child ids that
    /// subclasses form by adding offsets. If an id was assigned through the id setter before this
    /// is first called, that id is returned instead; 0 counts as unset.
    /// </summary>
    public override int GetHashCode()
    {
        if (mId == 0)
        {
            mLastHash += 5000;
            mId = mLastHash;
        }
        return mId;
    }
    /// <summary>
    /// Shares mId with GetHashCode, so setting id also changes what GetHashCode returns from then
    /// on.
    /// </summary>
    public int id { get { if (mId == 0) { mId = GetHashCode(); }return mId; } set { mId = value; } }
    bool mIsEnabled = true;
    bool mIsValueReadonly = false;
    
    /// <summary>
    /// Per-instance text cache for StringField, created on first use and keyed by the pID values
    /// passed in.
    /// </summary>
    protected Dictionary<int, string> mSTRCache;
    /// <summary>
    /// val, forceUpdate, mTmpToArray, mSTRBuilder and mTmpBool are static scratch values shared by
    /// all viewers and reused within single calls. mLastTest persists between calls as the time of
    /// the last numeric filter.
    /// </summary>
    private static string val;
    private static bool forceUpdate = false;
    private static float mLastTest;
    private static char[] mTmpToArray;
    private static StringBuilder mSTRBuilder;
    private static bool mTmpBool;

    static int mLastHash = 0;
    #endregion

    private SerializeValue mValue;
}
