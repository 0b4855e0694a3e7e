namespace elvelia
{
    /// <summary>
    /// Command codes of the player agent (netclient.dll) as HostSend passes them, cast to uint.
    /// They are the same numbers as netClient's NAM_* constants: connection commands are small
    /// values, play subcommands start at 257, file subcommands at 513 and conf subcommands at
    /// 1025.
    /// </summary>
    public enum NetAgentCmd : uint
    {
        NetAgentCmdDisconn = 3,
        NetAgentCmdFormat = 19,
        NetAgentCmdDiskSw = 257,
        NetAgentMcaptureClose = 261,
        NetAgentMediaToPlay = 264,
        NetAgentAtoneToPlay = 266,
        NetAgentCmdDelFile = 515,
        NetAgentCmdGetDiskFree = 516,
        NetAgentCmdGetFile = 517,
        NetAgentCmdRdDir = 518,
        NetAgentCmdPutFile = 520,
        NetAgentCmdCrtDir = 525,
        NetAgentCmdDelDir = 526,
        NetAgentCmdSystem = 1026,
    }
}
