// Stand-in for the sign-in web API that the main program (Horoscope: LoginScreen,
// Fixedpagelayout, GlobalState.FetchServerMessage) posts to through CalculationHelpers.PostApiRequest.
// It is not the real service: it listens on this machine only (the program's setting SignInApiUrl,
// App.config, points here), keeps the accounts that its host adds, and answers in the form that the
// program reads: a JSON array whose first object holds Status (1 done, 0 refused) and Message, and,
// for GetLoginDetail, a second object with Name, Mobile and Email. It serves GetLoginDetail,
// GetCurrentFileName and RenameCurrentFileName; every other call is refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Stubs.SignInService
{
    public sealed class SignInServer : IDisposable
    {
        /// <summary>The address that the program's SignInApiUrl setting names.</summary>
        public const string Prefix = "http://127.0.0.1:58432/api/v1/";

        private sealed class Account
        {
            public string Name, Mobile, Email, Password, FileName;
        }

        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread worker;

        public SignInServer()
        {
            listener.Prefixes.Add(Prefix);
            listener.Start();
            worker = new Thread(Serve) { IsBackground = true };
            worker.Start();
        }

        /// <summary>An account that signs in with its mobile number and password, with its cloud data file.</summary>
        public void AddAccount(string name, string mobile, string email, string password, string fileName)
        {
            lock (accounts)
            {
                accounts[mobile] = new Account { Name = name, Mobile = mobile, Email = email, Password = password, FileName = fileName };
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                string operation = path.Substring(path.LastIndexOf('/') + 1);
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    body = reader.ReadToEnd();
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Answer(operation, Form(body))));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static Dictionary<string, string> Form(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i > 0)
                    form[Uri.UnescapeDataString(pair.Substring(0, i))] = Uri.UnescapeDataString(pair.Substring(i + 1));
            }
            return form;
        }

        private object[] Answer(string operation, Dictionary<string, string> form)
        {
            string user;
            form.TryGetValue("username", out user);
            Account account;
            lock (accounts)
            {
                accounts.TryGetValue(user ?? "", out account);
                if (account == null)
                    return new object[] { new { Status = 0, Message = "Unknown user." } };
                switch (operation)
                {
                    case "GetLoginDetail":
                        string password;
                        form.TryGetValue("password", out password);
                        if (password != account.Password)
                            return new object[] { new { Status = 0, Message = "Wrong password." } };
                        return new object[] { new { Status = 1, Message = "Signed in." }, new { Name = account.Name, Mobile = account.Mobile, Email = account.Email } };
                    case "GetCurrentFileName":
                        return new object[] { new { Status = 1, Message = account.FileName } };
                    case "RenameCurrentFileName":
                        string newName;
                        form.TryGetValue("newfilename", out newName);
                        account.FileName = newName ?? account.FileName;
                        return new object[] { new { Status = 1, Message = account.FileName } };
                    default:
                        return new object[] { new { Status = 0, Message = "Not served by the stand-in." } };
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
