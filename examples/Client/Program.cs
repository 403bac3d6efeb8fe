/*
 * Console host for the client: it connects to the host and port given as the first two arguments,
 * prints each raised event as its name plus a JSON dump of the payload, and calls Update every 50
 * ms until Update reports the connection closed.
 */
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

/*
 *Unity 宿主的部分: 建客户端, 显示事件, 连接, 每帧调用 Update
 *
 */

namespace InterMsg
{
	public static class Program {
		public static void Main(string[] args)
		{
			JsonSerializerOptions options = new JsonSerializerOptions();
			// Payload types such as InterGhost keep their data in public fields, not properties,
			// so without this they would serialize as empty objects.
			options.IncludeFields = true;
			options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
			InterClient client = new InterClient();
			InterClientEvent.OnEvent += (name, param) => Console.WriteLine(name + " " + JsonSerializer.Serialize(param, options));
			client.Connect(args[0], int.Parse(args[1]));
			while (client.Update())
			{
				Thread.Sleep(50);
			}
		}
	}
}
