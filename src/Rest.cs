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
    /// One shared request object: a new request replaces the one in flight, and only its callback
    /// fires.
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
        if( mCoroutineRequest == null )
        {
            var go = new GameObject( "CoroutineRequest" );
            mCoroutineRequest = go.AddComponent<CoroutineRequest>();
        }

        // Callback is static, so a later request overwrites an earlier pending callback.
        Callback = callback;
        var uri = new Uri( AbsoluteUri , relativeUri );

        data = data ?? new Dictionary<string, object>();
        // Dictionary.Add throws if the caller's data already holds these keys; a caller's
        // dictionary is also changed in place.
        data.Add( "guid" , Guid );
        data.Add( "suid" , Suid );
		data.Add( "user" , User );
        data.Add( "proto", "0.0.1" );

        var responseString = JsonMapper.ToJson( data );
        // ASCII encoding turns non-ASCII characters in the JSON into '?'.
        var responseBytes = Encoding.ASCII.GetBytes( responseString.ToCharArray() );
        
        mCoroutineRequest.Uri = uri;
        mCoroutineRequest.Callback = NetworkHandler;
        mCoroutineRequest.Data = responseBytes;
        mCoroutineRequest.Send();
    }

    public static void ServerTime( Action<string> callback = null )
    {
        var uri = new Uri( "events/time" , UriKind.Relative );

        if( mCoroutineRequest == null )
        {
            var go = new GameObject( "CoroutineRequest" );
            mCoroutineRequest = go.AddComponent<CoroutineRequest>();
        }

        Callback = callback;
        var combinedUri = new Uri( AbsoluteUri, uri );
        
        mCoroutineRequest.Uri = combinedUri;
        mCoroutineRequest.Callback = NetworkHandler;
        // Data is not reset, so the previous request's body may be sent with this one.
        mCoroutineRequest.Send();
    }

    public static void NetworkHandler( string responseString )
    {
        var response = JsonMapper.ToObject( responseString );
        // Any reason other than "success" goes to ErrorCallback with a retry action that resends
        // the same request; ErrorCallback must be set first.
        if( response.Keys.Contains( "reason" ) &&  (string)response[ "reason" ] != "success" )
        {
            ErrorCallback.Invoke( (string)response[ "reason" ], () => 
            {
                mCoroutineRequest.Send();
            } );
        }
        else if( Callback != null )
        {
            Callback.Invoke( responseString );
        }
    }
}
