/*
 * Outcome of a Facebook operation: a success flag plus an optional exception. The one-argument
 * constructor leaves the exception null.
 */
using System;

public class FacebookOperationResult
{
    public bool Success;
    public Exception InnerException;

    public FacebookOperationResult( bool success )
    {
        this.Success = success;
    }

    public FacebookOperationResult( bool success, Exception exception )
        : this( success )
    {
        this.InnerException = exception;
    }
}
