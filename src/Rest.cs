using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using LitJson;

public static class Rest
{
    static Rest()
    {
        // Custom
        AbsoluteUri = new Uri("http://events.game-backend.example:8089/", UriKind.Absolute);
        Guid = "YOUR_GUID";
        Suid = "YOUR_SUID";

        // The user id is created once per install from the device id plus seconds since a fixed
        // epoch, then kept in PlayerPrefs.
        string user = PlayerPrefs.GetString( "evtu" , String.Empty );
        if( user == String.Empty )
        {
            DateTime epoch = new DateTime( 2015, 1, 1, 1, 0, 0 , DateTimeKind.Utc );
            double seconds = (  DateTime.UtcNow - epoch ).TotalSeconds; 
            user = SystemInfo.deviceUniqueIdentifier + seconds;
            PlayerPrefs.SetString( "evtu" , user );
        }
        User = user;
    }

    /// <summary>
    /// The request whose answer was handed on last. Each request has an object of its own, so one
    /// still in flight keeps its answer and its callback.
    /// </summary>
    private static CoroutineRequest mCoroutineRequest = null;

    public static Uri AbsoluteUri { get; set; }

    public static string Guid { get; set; }

    public static string Suid { get; set; }

    public static string User { get; set; }

    public static Action<string> Callback { get; set; }
    
    public static Action<string, Action> ErrorCallback { get; set; }

    public static void Request( string relativeUri, IDictionary<string, object> data = null, Action<string> callback = null )
    {
        var tmp = new Uri( relativeUri, UriKind.Relative );
        Request( tmp, data, callback );
    }

    public static void Request( Uri relativeUri, IDictionary<string, object> data = null,  Action<string> callback = null ) 
    {
        mCoroutineRequest = NewRequest( callback );

        Callback = callback;
        var uri = new Uri( AbsoluteUri , relativeUri );

        // A copy, so the caller's dictionary is left as it was and can be passed again.
        data = new Dictionary<string, object>( data ?? new Dictionary<string, object>() );
        data.Add( "guid" , Guid );
        data.Add( "suid" , Suid );
		data.Add( "user" , User );
        data.Add( "proto", "0.0.1" );

        var responseString = JsonMapper.ToJson( data );
        // ASCII encoding turns non-ASCII characters in the JSON into '?'.
        var responseBytes = Encoding.ASCII.GetBytes( responseString.ToCharArray() );
        
        mCoroutineRequest.Uri = uri;
        mCoroutineRequest.Data = responseBytes;
        mCoroutineRequest.Send();
    }

    public static void ServerTime( Action<string> callback = null )
    {
        var uri = new Uri( "events/time" , UriKind.Relative );

        mCoroutineRequest = NewRequest( callback );

        Callback = callback;
        var combinedUri = new Uri( AbsoluteUri, uri );
        
        // A new request has no Data, so this is a GET with no body.
        mCoroutineRequest.Uri = combinedUri;
        mCoroutineRequest.Send();
    }

    // A request with an object of its own, whose answer goes on with its own callback.
    private static CoroutineRequest NewRequest( Action<string> callback )
    {
        var go = new GameObject( "CoroutineRequest" );
        CoroutineRequest request = go.AddComponent<CoroutineRequest>();
        request.Callback = answer => { mCoroutineRequest = request; Callback = callback; NetworkHandler( answer ); };
        return request;
    }

    public static void NetworkHandler( string responseString )
    {
        var response = JsonMapper.ToObject( responseString );
        // Any reason other than "success" goes to ErrorCallback with a retry action that resends
        // the same request; ErrorCallback must be set first.
        if( response.Keys.Contains( "reason" ) &&  (string)response[ "reason" ] != "success" )
        {
            CoroutineRequest request = mCoroutineRequest;
            ErrorCallback.Invoke( (string)response[ "reason" ], () => 
            {
                request.Send();
            } );
        }
        else if( Callback != null )
        {
            Callback.Invoke( responseString );
        }
    }
}
