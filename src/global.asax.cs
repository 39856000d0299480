/*
 * Hooks the ASP.NET application and session lifecycle events; every handler is empty, so startup,
 * per-request, session and shutdown stages keep their default behaviour.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace CymeVel
{
	/// <summary>
	/// アプリケーションで使用する固有のロジックを記述します。
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		protected void Application_Start(Object sender, EventArgs e)
		{
		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{
		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{
		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{
		}
	}
}
