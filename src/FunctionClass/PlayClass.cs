/*
 * Binds one of eleven copies of the same native player library to ten public delegate fields, so
 * that callers can drive whichever copy an instance was built for through one fixed set of
 * members. The constructor takes an index, makes sure the matching numbered file exists by copying
 * the base library under that name if it is missing, and then points every delegate at the extern
 * declarations for that file. Because Windows loads each distinct file name as a separate module,
 * each copy keeps its own native global state. The runtime loads a library on the first call
 * through one of its externs, not when a delegate is assigned, so the copy only has to be in place
 * before the caller's first invocation. Failures in the copy step are shown in a message box and
 * never thrown, so a constructed instance always has all ten delegates set, even when its library
 * file could not be created.
 */
namespace elvelia.FunctionClass;

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using elvelia;

internal class PlayClass {
    /// <summary>
    /// The eleven library file names. The same literals appear in the DllImport attributes and in
    /// the CopyDll calls in the constructor, so renaming a copy means changing it in all three
    /// places.
    /// </summary>
    private const string s0 = "xmplayer.dll";

    private const string s1 = "xmplayer1.dll";

    private const string s10 = "xmplayer10.dll";

    private const string s2 = "xmplayer2.dll";

    private const string s3 = "xmplayer3.dll";

    private const string s4 = "xmplayer4.dll";

    private const string s5 = "xmplayer5.dll";

    private const string s6 = "xmplayer6.dll";

    private const string s7 = "xmplayer7.dll";

    private const string s8 = "xmplayer8.dll";

    private const string s9 = "xmplayer9.dll";

    /// <summary>
    /// The delegate types repeat the parameter and return types of the extern declarations below.
    /// That lets a method group from any of the eleven extern sets convert to them directly in the
    /// constructor. Marshalling is decided by the extern each delegate targets, not by these types.
    /// </summary>
    public delegate int DelPlayerDoClear();

    public delegate int DelPlayerDoGoon();

    public delegate int DelPlayerDoLoad(string szFile);

    public delegate int DelPlayerDoLoadAtOnce(string sFile);

    public delegate int DelPlayerDoReload();

    public delegate int DelPlayerDoUpdate();

    public delegate int DelPlayerDoWait();

    public delegate void DelPlayerWindowClose();

    /// <summary>
    /// Matches every PlayerWindowCommand extern. The three int arguments and the uint command are
    /// passed to the native side unchanged.
    /// </summary>
    public delegate int DelPlayerWindowCommand(uint command, int x, int y, int device);

    /// <summary>
    /// Matches every PlayerWindowOpen extern: a native window handle, a rectangle given as x, y,
    /// width and height, two strings and a uint mode, returning an int.
    /// </summary>
    public delegate int DelPlayerWindowOpen(nint hWnd, int x, int y, int width, int height, string szPath, string szFile,
        uint mode);

    /// <summary>
    /// Callers use these ten fields as the instance's interface to its chosen library. Every branch
    /// of the constructor's switch assigns all of them, so none is null once construction returns.
    /// They are public and writable, so a caller can rebind any one of them individually
    /// afterwards.
    /// </summary>
    public DelPlayerWindowOpen delPlayerWindowOpen;

    public DelPlayerWindowClose delPlayerWindowClose;

    public DelPlayerDoLoad delPlayerDoLoad;

    public DelPlayerDoClear delPlayerDoClear;

    public DelPlayerDoWait delPlayerDoWait;

    public DelPlayerDoGoon delPlayerDoGoon;

    public DelPlayerWindowCommand delPlayerWindowCommand;

    public DelPlayerDoLoadAtOnce delPlayerDoLoadAtOnce;

    public DelPlayerDoUpdate delPlayerDoUpdate;

    public DelPlayerDoReload delPlayerDoReload;

    /// <summary>
    /// Externs for the unnumbered base library, used by the default branch of the constructor. With
    /// no EntryPoint given, each one binds to the exported symbol whose name equals the C# method
    /// name.
    /// </summary>
    [DllImport("xmplayer.dll")]
    private static extern int PlayerWindowOpen(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer.dll")]
    private static extern void PlayerWindowClose();

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoLoad(string szFile);

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoClear();

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoWait();

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoGoon();

    [DllImport("xmplayer.dll")]
    private static extern int PlayerWindowCommand(uint command, int x, int y, int device);

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoLoadAtOnce(string sFile);

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoLoadAsPlay(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoUpdate();

    [DllImport("xmplayer.dll")]
    private static extern int PlayerDoReload();

    /// <summary>
    /// For the numbered copies, EntryPoint names the export explicitly. The C# methods need a
    /// numeric suffix to be distinct within the class, but every copy exports the same unsuffixed
    /// symbol names.
    /// </summary>
    [DllImport("xmplayer1.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen1(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose1();

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait1();

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon1();

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand1(uint command, int x, int y, int device);

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad1(string szFile);

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear1();

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce1(string sFile);

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay1(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate1();

    [DllImport("xmplayer1.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload1();

    /// <summary>
    /// The same eleven externs again, bound to xmplayer2.dll. Only the library name and the method
    /// suffix differ from the previous set.
    /// </summary>
    [DllImport("xmplayer2.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen2(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose2();

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait2();

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon2();

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand2(uint command, int x, int y, int device);

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad2(string szFile);

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear2();

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce2(string sFile);

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay2(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate2();

    [DllImport("xmplayer2.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload2();

    /// <summary>
    /// Set bound to xmplayer3.dll, selected by constructor index 3.
    /// </summary>
    [DllImport("xmplayer3.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen3(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose3();

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait3();

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon3();

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand3(uint command, int x, int y, int device);

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad3(string szFile);

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear3();

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce3(string sFile);

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay3(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate3();

    [DllImport("xmplayer3.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload3();

    /// <summary>
    /// Set bound to xmplayer4.dll, selected by constructor index 4. The entry points and signatures
    /// are identical to every other set.
    /// </summary>
    [DllImport("xmplayer4.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen4(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose4();

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait4();

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon4();

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand4(uint command, int x, int y, int device);

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad4(string szFile);

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear4();

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce4(string sFile);

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay4(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate4();

    [DllImport("xmplayer4.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload4();

    /// <summary>
    /// Set bound to xmplayer5.dll, selected by constructor index 5.
    /// </summary>
    [DllImport("xmplayer5.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen5(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose5();

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait5();

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon5();

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand5(uint command, int x, int y, int device);

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad5(string szFile);

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear5();

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce5(string sFile);

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay5(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate5();

    [DllImport("xmplayer5.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload5();

    /// <summary>
    /// Set bound to xmplayer6.dll, selected by constructor index 6.
    /// </summary>
    [DllImport("xmplayer6.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen6(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose6();

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait6();

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon6();

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand6(uint command, int x, int y, int device);

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad6(string szFile);

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear6();

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce6(string sFile);

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay6(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate6();

    [DllImport("xmplayer6.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload6();

    /// <summary>
    /// Set bound to xmplayer7.dll, selected by constructor index 7.
    /// </summary>
    [DllImport("xmplayer7.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen7(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose7();

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait7();

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon7();

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand7(uint command, int x, int y, int device);

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad7(string szFile);

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear7();

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce7(string sFile);

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay7(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate7();

    [DllImport("xmplayer7.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload7();

    /// <summary>
    /// Set bound to xmplayer8.dll, selected by constructor index 8.
    /// </summary>
    [DllImport("xmplayer8.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen8(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose8();

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait8();

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon8();

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand8(uint command, int x, int y, int device);

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad8(string szFile);

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear8();

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce8(string sFile);

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay8(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate8();

    [DllImport("xmplayer8.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload8();

    /// <summary>
    /// Set bound to xmplayer9.dll, selected by constructor index 9.
    /// </summary>
    [DllImport("xmplayer9.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen9(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose9();

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait9();

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon9();

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand9(uint command, int x, int y, int device);

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad9(string szFile);

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear9();

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce9(string sFile);

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay9(string sFile, uint uops, uint uleng, DateTime dtEnd, DateTime tStart);

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate9();

    [DllImport("xmplayer9.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload9();

    /// <summary>
    /// Set bound to xmplayer10.dll, selected by constructor index 10, which is the highest index
    /// with its own copy.
    /// </summary>
    [DllImport("xmplayer10.dll", EntryPoint = "PlayerWindowOpen")]
    private static extern int PlayerWindowOpen10(nint hWnd, int x, int y, int width, int height, string szPath,
        string szFile, uint mode);

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerWindowClose")]
    private static extern void PlayerWindowClose10();

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoWait")]
    private static extern int PlayerDoWait10();

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoGoon")]
    private static extern int PlayerDoGoon10();

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerWindowCommand")]
    private static extern int PlayerWindowCommand10(uint command, int x, int y, int device);

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoLoad")]
    private static extern int PlayerDoLoad10(string szFile);

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoClear")]
    private static extern int PlayerDoClear10();

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoLoadAtOnce")]
    private static extern int PlayerDoLoadAtOnce10(string sFile);

    /// <summary>
    /// Same export as the other PlayerDoLoadAsPlay declarations; the line is wrapped only because
    /// of its length.
    /// </summary>
    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoLoadAsPlay")]
    private static extern int PlayerDoLoadAsPlay10(string sFile, uint uops, uint uleng, DateTime dtEnd,
        DateTime tStart);

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoUpdate")]
    private static extern int PlayerDoUpdate10();

    [DllImport("xmplayer10.dll", EntryPoint = "PlayerDoReload")]
    private static extern int PlayerDoReload10();

    /// <summary>
    /// Maps indexes 1 to 10 to the numbered copies, and any other value to the base library,
    /// including 0, negative numbers and anything above 10. For example, index 3 runs
    /// CopyDll("xmplayer3.dll") and then assigns the ten *3 externs, while index 11 falls to the
    /// default branch and binds the unsuffixed externs. Two instances built with the same index
    /// share one loaded module and therefore its native state.
    /// </summary>
    public PlayClass(int index) {
        int num = index;
        switch (num) {
        case 1:
            // The copy runs before any call can reach the library, so the numbered file exists
            // when the runtime first tries to load it. If the copy fails, the delegates are still
            // assigned. The first invocation then fails at load time instead of in this
            // constructor.
            CopyDll("xmplayer1.dll");
            // Each assignment converts a static extern method group to a delegate. Nothing is
            // loaded from the DLL at this point; resolution happens on the first call.
            delPlayerWindowOpen = PlayerWindowOpen1;
            delPlayerWindowClose = PlayerWindowClose1;
            delPlayerDoLoad = PlayerDoLoad1;
            delPlayerDoClear = PlayerDoClear1;
            delPlayerWindowCommand = PlayerWindowCommand1;
            delPlayerDoWait = PlayerDoWait1;
            delPlayerDoGoon = PlayerDoGoon1;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce1;
            delPlayerDoUpdate = PlayerDoUpdate1;
            delPlayerDoReload = PlayerDoReload1;
            break;
        case 2:
            CopyDll("xmplayer2.dll");
            delPlayerWindowOpen = PlayerWindowOpen2;
            delPlayerWindowClose = PlayerWindowClose2;
            delPlayerDoLoad = PlayerDoLoad2;
            delPlayerDoClear = PlayerDoClear2;
            delPlayerWindowCommand = PlayerWindowCommand2;
            delPlayerDoWait = PlayerDoWait2;
            delPlayerDoGoon = PlayerDoGoon2;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce2;
            delPlayerDoUpdate = PlayerDoUpdate2;
            delPlayerDoReload = PlayerDoReload2;
            break;
        case 3:
            CopyDll("xmplayer3.dll");
            delPlayerWindowOpen = PlayerWindowOpen3;
            delPlayerWindowClose = PlayerWindowClose3;
            delPlayerDoLoad = PlayerDoLoad3;
            delPlayerDoClear = PlayerDoClear3;
            delPlayerWindowCommand = PlayerWindowCommand3;
            delPlayerDoWait = PlayerDoWait3;
            delPlayerDoGoon = PlayerDoGoon3;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce3;
            delPlayerDoUpdate = PlayerDoUpdate3;
            delPlayerDoReload = PlayerDoReload3;
            break;
        case 4:
            CopyDll("xmplayer4.dll");
            delPlayerWindowOpen = PlayerWindowOpen4;
            delPlayerWindowClose = PlayerWindowClose4;
            delPlayerDoLoad = PlayerDoLoad4;
            delPlayerDoClear = PlayerDoClear4;
            delPlayerWindowCommand = PlayerWindowCommand4;
            delPlayerDoWait = PlayerDoWait4;
            delPlayerDoGoon = PlayerDoGoon4;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce4;
            delPlayerDoUpdate = PlayerDoUpdate4;
            delPlayerDoReload = PlayerDoReload4;
            break;
        case 5:
            CopyDll("xmplayer5.dll");
            delPlayerWindowOpen = PlayerWindowOpen5;
            delPlayerWindowClose = PlayerWindowClose5;
            delPlayerDoLoad = PlayerDoLoad5;
            delPlayerDoClear = PlayerDoClear5;
            delPlayerWindowCommand = PlayerWindowCommand5;
            delPlayerDoWait = PlayerDoWait5;
            delPlayerDoGoon = PlayerDoGoon5;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce5;
            delPlayerDoUpdate = PlayerDoUpdate5;
            delPlayerDoReload = PlayerDoReload5;
            break;
        case 6:
            CopyDll("xmplayer6.dll");
            delPlayerWindowOpen = PlayerWindowOpen6;
            delPlayerWindowClose = PlayerWindowClose6;
            delPlayerDoLoad = PlayerDoLoad6;
            delPlayerDoClear = PlayerDoClear6;
            delPlayerWindowCommand = PlayerWindowCommand6;
            delPlayerDoWait = PlayerDoWait6;
            delPlayerDoGoon = PlayerDoGoon6;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce6;
            delPlayerDoUpdate = PlayerDoUpdate6;
            delPlayerDoReload = PlayerDoReload6;
            break;
        case 7:
            CopyDll("xmplayer7.dll");
            delPlayerWindowOpen = PlayerWindowOpen7;
            delPlayerWindowClose = PlayerWindowClose7;
            delPlayerDoLoad = PlayerDoLoad7;
            delPlayerDoClear = PlayerDoClear7;
            delPlayerWindowCommand = PlayerWindowCommand7;
            delPlayerDoWait = PlayerDoWait7;
            delPlayerDoGoon = PlayerDoGoon7;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce7;
            delPlayerDoUpdate = PlayerDoUpdate7;
            delPlayerDoReload = PlayerDoReload7;
            break;
        case 8:
            CopyDll("xmplayer8.dll");
            delPlayerWindowOpen = PlayerWindowOpen8;
            delPlayerWindowClose = PlayerWindowClose8;
            delPlayerDoLoad = PlayerDoLoad8;
            delPlayerDoClear = PlayerDoClear8;
            delPlayerWindowCommand = PlayerWindowCommand8;
            delPlayerDoWait = PlayerDoWait8;
            delPlayerDoGoon = PlayerDoGoon8;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce8;
            delPlayerDoUpdate = PlayerDoUpdate8;
            delPlayerDoReload = PlayerDoReload8;
            break;
        case 9:
            CopyDll("xmplayer9.dll");
            delPlayerWindowOpen = PlayerWindowOpen9;
            delPlayerWindowClose = PlayerWindowClose9;
            delPlayerDoLoad = PlayerDoLoad9;
            delPlayerDoClear = PlayerDoClear9;
            delPlayerWindowCommand = PlayerWindowCommand9;
            delPlayerDoWait = PlayerDoWait9;
            delPlayerDoGoon = PlayerDoGoon9;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce9;
            delPlayerDoUpdate = PlayerDoUpdate9;
            delPlayerDoReload = PlayerDoReload9;
            break;
        case 10:
            CopyDll("xmplayer10.dll");
            delPlayerWindowOpen = PlayerWindowOpen10;
            delPlayerWindowClose = PlayerWindowClose10;
            delPlayerDoLoad = PlayerDoLoad10;
            delPlayerDoClear = PlayerDoClear10;
            delPlayerWindowCommand = PlayerWindowCommand10;
            delPlayerDoWait = PlayerDoWait10;
            delPlayerDoGoon = PlayerDoGoon10;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce10;
            delPlayerDoUpdate = PlayerDoUpdate10;
            delPlayerDoReload = PlayerDoReload10;
            break;
        // Covers every index without its own case. CopyDll is given the base name here, so it only
        // ever finds the file already present or reports it missing. It never copies the base
        // library onto itself.
        default:
            CopyDll("xmplayer.dll");
            // The default branch binds the externs declared without EntryPoint, whose names
            // already match the exports of the base library.
            delPlayerWindowOpen = PlayerWindowOpen;
            delPlayerWindowClose = PlayerWindowClose;
            delPlayerDoLoad = PlayerDoLoad;
            delPlayerDoClear = PlayerDoClear;
            delPlayerWindowCommand = PlayerWindowCommand;
            delPlayerDoWait = PlayerDoWait;
            delPlayerDoGoon = PlayerDoGoon;
            delPlayerDoLoadAtOnce = PlayerDoLoadAtOnce;
            delPlayerDoUpdate = PlayerDoUpdate;
            delPlayerDoReload = PlayerDoReload;
            break;
        }
    }

    /// <summary>
    /// Ensures that a file with the given name exists beside the base library by copying the base
    /// library to it. It has no return value. Every failure ends in a blocking message box on the
    /// calling thread, so the constructor cannot tell success from failure.
    /// </summary>
    private void CopyDll(string sname) {
        sname = StringOperate.GetAbsolutePath(sname, DataCenter.sRunDll);

        // Any existing file under the target name is left as it is and never refreshed from the
        // base library, even if its contents differ. For the default index this is the path that
        // normally returns, because the target is the base library itself.
        if (System.IO.File.Exists(sname)) {
            return;
        }

        try {
            // The source path joins sRunDll and the base file name with no separator inserted. It
            // only names a file inside that folder when sRunDll already ends with a path
            // separator.
            string b = DataCenter.sRunDll + "xmplayer.dll";

            // When the target is missing but the base library is present, the base library is
            // copied under the numbered name. The overwrite flag is true, though the earlier check
            // means no file of that name existed a moment before.
            if (System.IO.File.Exists(b)) {
                System.IO.File.Copy(b, sname, true);
            } else {
                // The base library is missing, so nothing can be copied. The message box shows the
                // full source path and blocks until it is dismissed, and then the method returns
                // normally without any copy.
                MessageBox.Show(b + " no exist!");
            }
        } catch (Exception ex2) {
            // Catches every exception from File.Copy, such as a locked, read-only or unreachable
            // target folder. It only displays the exception message and does not rethrow, so the
            // constructor continues and assigns the delegates regardless.
            MessageBox.Show(ex2.Message);
        }
    }
}
