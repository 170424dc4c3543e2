// Stand-in for the mobile-device cloud: a small HTTP server on 127.0.0.1 that checks logins
// against the accounts and tokens given on its command line, and serves the cloud's page to a
// logged-in session. It prints each request it gets.
//
// Usage: CloudServer.exe PORT [--user NAME:PASSWORD]... [--token TOKEN]...
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace CloudServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Dictionary<string, string> users = new Dictionary<string, string>();
			HashSet<string> tokens = new HashSet<string>();
			for (int i = 1; i + 1 < args.Length; i += 2) {
				if (args[i] == "--user") {
					string[] account = args[i + 1].Split(new[] { ':' }, 2);
					users[account[0]] = account[1];
				} else if (args[i] == "--token") {
					tokens.Add(args[i + 1]);
				}
			}
			Dictionary<string, string> sessions = new Dictionary<string, string>();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
			listener.Start();
			Console.WriteLine("Cloud stand-in listening on http://127.0.0.1:" + args[0] + "/");
			while (true) {
				HttpListenerContext context = listener.GetContext();
				HttpListenerRequest request = context.Request;
				int status = 200;
				string answer;
				if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/login") {
					NameValueCollection form;
					using (StreamReader reader = new StreamReader(request.InputStream)) {
						form = HttpUtility.ParseQueryString(reader.ReadToEnd());
					}
					string user;
					string password;
					if (form["token"] != null) {
						user = tokens.Contains(form["token"]) ? "token user" : null;
						answer = "Unknown security token";
					} else {
						user = (form["username"] != null && users.TryGetValue(form["username"], out password) && password == form["password"]) ? form["username"] : null;
						answer = "Wrong username or password";
					}
					if (user != null) {
						string session = Guid.NewGuid().ToString("N");
						sessions[session] = user;
						context.Response.SetCookie(new Cookie("session", session, "/"));
						answer = "Logged in as " + user;
					} else {
						status = 401;
					}
				} else {
					Cookie cookie = request.Cookies["session"];
					string user;
					if (cookie != null && sessions.TryGetValue(cookie.Value, out user)) {
						answer = "<html><body><h1>" + HttpUtility.HtmlEncode(request.Url.AbsolutePath) + "</h1><p>Logged in as " + HttpUtility.HtmlEncode(user) + ".</p></body></html>";
						context.Response.ContentType = "text/html";
					} else {
						status = 401;
						answer = "Not logged in";
					}
				}
				Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + status + " " + answer);
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.StatusCode = status;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}
	}
}
