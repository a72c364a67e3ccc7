/*
 * Lists the event kinds a mailbox scanner logs, from initialization to termination, including
 * skipped messages.
 */
namespace InterceptorContext
{
    public enum MailboxScannerLogEventType
    {
        ScannerInitialization,
        HandledMessage,
        ExecutionError,
        ScannerTermination,
        MessageWasSkippedBecauseItsPropertiesWereUnavailable
    }
}
