// Stand-in servers' common part: an HTTP listener on this machine that hands each request to Answer, on a
// background thread, until it is stopped.
using System;
using System.Net;
using System.Threading;

namespace GameServer
{
	public abstract class HttpServer
	{
		readonly HttpListener m_listener = new HttpListener();

		protected HttpServer(int port)
		{
			m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			m_listener.Start();
			Thread thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			m_listener.Close();
		}

		void Run()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				Answer(context);
			}
		}

		protected abstract void Answer(HttpListenerContext context);
	}
}
