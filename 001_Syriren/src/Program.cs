/*
 * Starts the program as a single-instance Windows Forms application through the Visual Basic
 * application framework. Main passes its arguments to App.Run, and the base class then calls
 * OnCreateMainForm, which builds MainApp and gives it the launch arguments. When the program is
 * launched again while it is running, the later launch's arguments reach SIApp_StartupNextInstance
 * in the running process, which passes them to the existing MainApp instead of opening a second
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.VisualBasic.ApplicationServices;

using System.Runtime.InteropServices;//DllImport

using Syriren.Properties;

namespace Syriren
{
   static class Program
    {

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントであるメソッドです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
       {
           
         
            //アプリケーション初期化
           Program.App SIApp = new Program.App();
           //　アプリケーションの起動
           SIApp.Run(args);

        }
        
        private class App : WindowsFormsApplicationBase
        {

            public App()
            {
                //IsSingleInstance 二重起動を許可しない
                IsSingleInstance = true;
                EnableVisualStyles = true;
                // メインフォームが閉じられたらアプリケーション終了
                ShutdownStyle = ShutdownMode.AfterMainFormCloses;
                // The handler is registered in the constructor so it is in place before Run.
                // Because IsSingleInstance is set, the base class raises this event only in the
                // first process.
                StartupNextInstance += new StartupNextInstanceEventHandler(SIApp_StartupNextInstance);
            }

            protected override void OnCreateMainForm()
            {
                MainForm = new MainApp();
                ((MainApp)MainForm).Args = new string[this.CommandLineArgs.Count];
                this.CommandLineArgs.CopyTo(((MainApp)MainForm).Args, 0);  

            }
            //基底クラスから呼び出され　二重起動が検出されたときの処理
            protected void SIApp_StartupNextInstance(object sender,
                Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs)
            {
                // Invoke runs ProcessParameters2 on the thread that owns MainForm and waits for it
                // to finish. It passes the form as the sender and a copy of the new launch's
                // arguments.
                string[] sNextArgs = new string[eventArgs.CommandLine.Count];
                eventArgs.CommandLine.CopyTo(sNextArgs, 0);
                //後から起動されたときの引数を、先に起動した MainForm に渡して処理させる
                MainForm.Invoke(new MainApp.ProcessParametersDelegate(((MainApp)MainForm).ProcessParameters2),
                      new object[] { MainForm, sNextArgs });

            }

        }
    }
}
