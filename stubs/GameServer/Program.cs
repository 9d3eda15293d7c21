// Stand-in for the game's web services, on 127.0.0.1 only: the Valbeza league login (/ws/login.php),
// score submission (/ws/send_data.php) and the BI events (GET /g00001/...). Accounts come from
// accounts.json beside it. It prints a line for each score and BI event it keeps.
// Usage: dotnet run --project stubs/GameServer [PORT]   (default 8765, or the setting GAMESERVER_PORT)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

static class Program
{
	class PlayerState { public string name { get; set; } public string state { get; set; } }
	class Account { public string user { get; set; } public string password { get; set; } public int id { get; set; } public List<PlayerState> players { get; set; } }

	static List<Account> s_accounts;
	static Dictionary<int, string> s_tokens = new Dictionary<int, string>();

	static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAMESERVER_PORT") ?? "8765";
		s_accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")));
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("LISTENING http://127.0.0.1:" + port);
		while (true)
		{
			HttpListenerContext c = listener.GetContext();
			string reply;
			int status = 200;
			try { reply = Answer(c.Request); }
			catch (Exception e) { reply = e.Message; status = 500; }
			if (reply == null) { reply = "not found"; status = 404; }
			byte[] body = Encoding.UTF8.GetBytes(reply);
			c.Response.StatusCode = status;
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	static string Answer(HttpListenerRequest r)
	{
		string path = r.Url.AbsolutePath;
		if (r.HttpMethod == "GET" && path.StartsWith("/g00001/"))
		{
			Console.WriteLine("BI " + path);
			return "";
		}
		if (r.HttpMethod != "POST") return null;
		var form = HttpUtility.ParseQueryString(new StreamReader(r.InputStream, Encoding.UTF8).ReadToEnd());
		if (path == "/ws/login.php") return Login(form["usuario"], form["password"], form["lang"]);
		if (path == "/ws/send_data.php") return SendData(form["idusuario"], form["idjugador"], form["puntuacion"], form["token"]);
		return null;
	}

	static string Login(string user, string password, string lang)
	{
		Account a = s_accounts.FirstOrDefault(x => x.user == user && x.password == password);
		if (a == null)
		{
			string error = lang == "es" ? "Usuario o contraseña incorrectos" : "Wrong username or password";
			return JsonSerializer.Serialize(new { login = new { id_usuario = -1, error = error } });
		}
		string token = Guid.NewGuid().ToString("N");
		s_tokens[a.id] = token;
		return JsonSerializer.Serialize(new { login = new {
			id_usuario = a.id, error = "", token = token,
			jugadores = a.players.Select(p => p.name), estado_jugadores = a.players.Select(p => p.state),
			texto_campana = (string)null } });
	}

	static string SendData(string id, string player, string points, string token)
	{
		int userId;
		string issued;
		bool ok = int.TryParse(id, out userId) && s_tokens.TryGetValue(userId, out issued) && issued == token;
		if (ok) Console.WriteLine("SCORE " + userId + " " + player + " " + points);
		return JsonSerializer.Serialize(new { send_data = new { resultado = ok ? 1 : -1 } });
	}
}
