using System;
using System.Net;

namespace Minenor.LibWeb.CompactListener
{
	/// <summary>
	/// Réponses HTTP d'erreur sur le socket de la requête
	/// </summary>
	public static class HttpErrors
	{
		/// <summary>
		/// Envoie une réponse d'erreur (code et message)
		/// </summary>
		/// <param name="req"></param>
		/// <param name="message"></param>
		/// <param name="code"></param>
		public static void Error(ref HttpProcessorWebRequest req, string message, HttpStatusCode code)
		{
			HttpProcessorWebResponse response = new HttpProcessorWebResponse(req.WorkingSocketManager, code, message);
			response.ContentType = "text/html; charset=utf-8";
			string text = (int)code + " " + message;
			response.SendToClient("<html><head><title>" + text + "</title></head><body><h1>" + text + "</h1></body></html>", req.WorkingSocketManager, req.digest_ok);
		}

		/// <summary>
		/// Envoie une réponse 500
		/// </summary>
		/// <param name="req"></param>
		/// <param name="message"></param>
		public static void InternalServerError(ref HttpProcessorWebRequest req, string message)
		{
			Error(ref req, message, HttpStatusCode.InternalServerError);
		}
	}
}
