namespace com.dalrodor.modbus
{
    /// <summary>
    /// State of a request as the sender thread moves it on; PENDING until the sender takes it.
    /// </summary>
    public enum enumResponseState
    {
        PENDING,
        READYTOSEND,
        OPEN,
        SUCCESSFULL,
        FAILED
    }
}
