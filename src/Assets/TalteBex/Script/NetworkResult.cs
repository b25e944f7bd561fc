/*
 * Holds the status that one queued command reports back; callees set it and the controller polls
 * it.
 */
using UnityEngine;
using TalteBex;

public class NetworkResult
{
    public Result result;

    public NetworkResult()
    {

    }

    public void Success()
    {
        result = Result.Success;
    }

    public void Fail()
    {
        result = Result.Fail;
    }

    public void None()
    {
        result = Result.None;
    }
}
