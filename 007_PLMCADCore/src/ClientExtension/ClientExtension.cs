/*
 * Extension methods on IPlmApiClient that call the v1 images and documents endpoints with file
 * paths and return the data string of each successful response, plus one that sends analytics
 * JSON. The two async methods report a failed call only through an empty or shorter result: an
 * AggregateException is logged and swallowed, while any other exception reaches the caller.
 * CreateAnalytics instead checks the client status first and throws when it is not connected.
 */
using Cynovia.PlmApi.Client;
using NLog;
using PLM_CAD.Core.CustomExceptions.Web;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Web.Models.Json.v1.DocumentResponse.DocumentResponse;
using PLM_CAD.Core.Web.Models.Json.v1.ImagesResponse;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PLM_CAD.Core.ClientExtension
{
  public static class ClientExtension
  {
    private static ILogger logger;

    public static async Task<string> CreateImage(this IPlmApiClient Client, string path)
    {
      string imageId = string.Empty;

      // Only the empty string is skipped here; a null path still goes to the endpoint.
      if (path != "")
      {
        try
        {
          ImagesResponse response = await Client.ConsumeEndPointAsync<ImagesResponse>(EndPoints_e.v1Images, null, path, null);

          if (response != null && response.success)
          {
            imageId = response.data;
          }

        }
        catch (System.AggregateException exception)
        {
          NLog.LogManager.GetCurrentClassLogger().Error(exception);
        }

      }

      return imageId;
    }

    public static async Task<List<string>> CreateSourceDocuments(this IPlmApiClient Client, List<string> documentPaths)
    {
      List<string> docIDs = new List<string>();

      // Paths are sent one at a time, each awaited before the next; a failed or unsuccessful call
      // adds nothing, so the returned list can be shorter than documentPaths and its positions
      // need not match them.
      foreach (string path in documentPaths)
      {
        try
        {
          DocumentResponse response = await Client.ConsumeEndPointAsync<DocumentResponse>(EndPoints_e.v1Documents, null, path, null);

          if (response != null && response.success)
          {
            docIDs.Add(response.data);
          }
        }
        catch (System.AggregateException exception)
        {
          NLog.LogManager.GetCurrentClassLogger().Error(exception);
        }
      }

      return docIDs;
    }

    public static void CreateAnalytics(this IPlmApiClient client, Analytics analytics)
    {
      if (client.Status != Status_e.Connected)
      {
        throw new ClientNotConnectedException("Client not connected.");
      }

      client.ConsumeAnalyticsEndPoint(EndPoints_e.v1CreateAnalytics,
        analytics.JsonObject());

    }
  }
}
