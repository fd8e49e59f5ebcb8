namespace Common.Web.Enums
{
    /// <summary>
    /// The server answers with the number of one of these in its result.
    /// </summary>
    public enum SerialValidationResultEnum
    {
        ResultUndefined,
        SuccessfullyValidated,
        MacAddressesLimitOverflowError,
        ConnectionToServerFailed,
        ConnectionToDBFailed
    }
}
