// Stand-in for the AWS SDK for Unity (S3 presigned URLs): AmazonS3Client builds a real
// SigV4 presigned GET URL from the credentials, region, bucket, key and expiry, with no network.
// As in the SDK, the async result reaches its callback on the main thread, through the
// UnityInitializer component attached to a GameObject (next frame's Update).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Amazon.Runtime;
using Amazon.S3.Model;
using UnityEngine;

namespace Amazon
{
    public class UnityInitializer : MonoBehaviour
    {
        internal static UnityInitializer instance;
        internal readonly List<Action> pending = new List<Action>();

        public static void AttachToGameObject(GameObject gameObject)
        {
            instance = gameObject.GetComponent<UnityInitializer>() ?? gameObject.AddComponent<UnityInitializer>();
        }

        void Update()
        {
            Action[] now = pending.ToArray();
            pending.Clear();
            foreach (Action a in now) a();
        }
    }

    public class RegionEndpoint
    {
        /// <summary>
        /// Only eu-west-1 is defined here; the SDK's RegionEndpoint has a field for each region.
        /// </summary>
        public static readonly RegionEndpoint EUWest1 = new RegionEndpoint("eu-west-1");
        public string SystemName { get; }
        RegionEndpoint(string systemName) { SystemName = systemName; }
    }
}

namespace Amazon.Runtime
{
    public class AmazonServiceResult<TRequest, TResponse>
    {
        public TRequest Request { get; internal set; }
        public TResponse Response { get; internal set; }
        public Exception Exception { get; internal set; }
    }

    public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);
}

namespace Amazon.S3.Model
{
    /// <summary>
    /// Only bucket, key and expiry are kept, so the URL is always an https GET; the SDK's request
    /// also takes the verb and protocol.
    /// </summary>
    public class GetPreSignedUrlRequest
    {
        public string BucketName { get; set; }
        public string Key { get; set; }
        public DateTime Expires { get; set; }
    }

    public class GetPreSignedUrlResponse
    {
        public string Url { get; internal set; }
    }
}

namespace Amazon.S3
{
    public class AmazonS3Client
    {
        readonly string accessKey, secretKey;
        readonly RegionEndpoint region;

        public AmazonS3Client(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
        {
            if (UnityInitializer.instance == null) throw new InvalidOperationException("UnityInitializer.AttachToGameObject must be called first");
            accessKey = awsAccessKeyId; secretKey = awsSecretAccessKey; this.region = region;
        }

        public void GetPreSignedURLAsync(GetPreSignedUrlRequest request, AmazonServiceCallback<GetPreSignedUrlRequest, GetPreSignedUrlResponse> callback)
        {
            var result = new AmazonServiceResult<GetPreSignedUrlRequest, GetPreSignedUrlResponse> { Request = request };
            try { result.Response = new GetPreSignedUrlResponse { Url = PreSign(request, DateTime.UtcNow) }; }
            catch (Exception e) { result.Exception = e; }
            UnityInitializer.instance.pending.Add(() => callback(result));
        }

        string PreSign(GetPreSignedUrlRequest r, DateTime now)
        {
            long expires = Convert.ToInt64((r.Expires.ToUniversalTime() - now).TotalSeconds);
            if (expires <= 0 || expires > 604800) throw new ArgumentException("Expires must be within 7 days from now");
            string host = r.BucketName + ".s3." + region.SystemName + ".amazonaws.com";
            string path = "/" + Uri.EscapeDataString(r.Key).Replace("%2F", "/");
            string date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture), stamp = now.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            string scope = date + "/" + region.SystemName + "/s3/aws4_request";
            string query = "X-Amz-Algorithm=AWS4-HMAC-SHA256&X-Amz-Credential=" + Uri.EscapeDataString(accessKey + "/" + scope) +
                           "&X-Amz-Date=" + stamp + "&X-Amz-Expires=" + expires + "&X-Amz-SignedHeaders=host";
            string canonical = "GET\n" + path + "\n" + query + "\nhost:" + host + "\n\nhost\nUNSIGNED-PAYLOAD";
            string toSign = "AWS4-HMAC-SHA256\n" + stamp + "\n" + scope + "\n" + Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(canonical)));
            byte[] key = Encoding.UTF8.GetBytes("AWS4" + secretKey);
            foreach (string part in new[] { date, region.SystemName, "s3", "aws4_request" }) key = HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(part));
            string signature = Convert.ToHexStringLower(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(toSign)));
            return "https://" + host + path + "?" + query + "&X-Amz-Signature=" + signature;
        }
    }
}
