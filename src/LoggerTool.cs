/*
 * Mirrors Unity log messages into a file under the persistent data folder, using a background
 * thread. Open creates the single instance, whose constructor opens the file, starts the writer
 * thread and subscribes to Unity's threaded log callback; Close unsubscribes and stops it. The
 * callback only queues a message and signals an event. The thread wakes on that event, drains the
 * queue into the file under a lock shared with Stop, and flushes. When the file reaches the size
 * limit, it becomes a timestamped backup and a fresh file and thread take over.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace MyopiaControl.Scripts
{
    public class LoggerTool
    {
        private static LoggerTool sLogFileModule;
        private StreamWriter m_StreamWriter;
        private ManualResetEvent m_ManualResetEvent;
        private ConcurrentQueue<LogData> m_ConcurrentQueue;
        private bool m_ThreadRunning;
        private const string LOG_FILE_NAME = "MyopiaControl_log.log";

        public static void Open()
        {
            // Calling Open again while an instance exists does nothing.
            if (sLogFileModule == null)
            {
                sLogFileModule = new LoggerTool();
            }
        }

        public static void Close()
        {
            if (sLogFileModule != null)
            {
                sLogFileModule.Dispose();
                sLogFileModule = null;
            }
        }

        private string logDirectoryPath = string.Empty;
        private string logFilePath = string.Empty;
        private readonly int MAX_FILE_SIZE = 41943040; // 40MB

        private LoggerTool()
        {
            logDirectoryPath = Path.Combine(Application.persistentDataPath, "Logs/");
            logFilePath = Path.Combine(logDirectoryPath, LOG_FILE_NAME);
            // Any backslashes are turned into forward slashes, so the path uses one separator
            // style.
            logFilePath = logFilePath.Replace("\\", "/");
            if (!Directory.Exists(logDirectoryPath))
            {
                Directory.CreateDirectory(logDirectoryPath);
            }

            Debug.Log("logFilePath:" + logFilePath);
            Start();
            Application.logMessageReceivedThreaded += OnLogMessageReceivedThreaded;
        }

        private void Start()
        {
            if (File.Exists(logFilePath))
            {
                // An existing file is appended to, so logs from earlier sessions stay until
                // rotation.
                m_StreamWriter = new StreamWriter(logFilePath, true);
            }
            else
            {
                m_StreamWriter = new StreamWriter(logFilePath);
            }
            // This header marks where each session or rotated file begins.
            m_StreamWriter.Write("\n\n\n --------======" + DateTime.Now.ToString("yyyy年MM月dd日HH时mm分ss秒") + "======--------\n");
            m_StreamWriter.Flush();
            m_ManualResetEvent = new ManualResetEvent(false);
            m_ConcurrentQueue = new ConcurrentQueue<LogData>();
            m_ThreadRunning = true;
            new Thread(FileLogThread).Start();
        }

        private void Stop()
        {

            try
            {
                // Taken so the writer is not closed while the log thread writes a batch.
                lock (this)
                {
                    m_ThreadRunning = false;
                    m_ManualResetEvent.Set();
                    m_StreamWriter.Close();
                    m_StreamWriter.Dispose();
                    m_StreamWriter = null;
                }
            }
            catch (Exception exception)
            {
                Debug.Log(exception.ToString());
            }
        }

        private void Dispose()
        {
            Application.logMessageReceivedThreaded -= OnLogMessageReceivedThreaded;
            Stop();
        }

        private void OnLogMessageReceivedThreaded(string logString, string stackTrace, LogType type)
        {
            // Unity may raise this on any thread, so it only queues the message and wakes the
            // writer thread.
            if (m_ConcurrentQueue == null)
            {
                return;
            }
            m_ConcurrentQueue.Enqueue(new LogData() { log = logString, trace = stackTrace, level = type });
            m_ManualResetEvent.Set();
        }

        /// <summary>
        /// 日志线程
        /// </summary>
        private void FileLogThread()
        {
            while (m_ThreadRunning)
            {
                // Blocks until a message is queued or Stop sets the event; a null writer
                // afterwards means Stop ran, and the loop ends.
                m_ManualResetEvent.WaitOne();
                if (m_StreamWriter == null)
                {
                    break;
                }

                // Size is read from disk, so text still buffered in the writer is not counted.
                if (new FileInfo(logFilePath).Length >= MAX_FILE_SIZE)
                {
                    Stop();

                    DirectoryInfo dir = new DirectoryInfo(logDirectoryPath);
                    FileInfo[] fileInfos = dir.GetFiles();
                    // With five or more files in the folder, every file except the live log is
                    // deleted before the new backup is made.
                    if (fileInfos.Length >= 5)
                    {
                        foreach (var fileInfo in fileInfos)
                        {
                            if (!fileInfo.Name.Equals(LOG_FILE_NAME))
                            {
                                File.Delete(fileInfo.FullName);
                            }
                        }
                    }
                    string path = Path.Combine(logDirectoryPath, string.Format("MyopiaControl_log_{0}.log.bak", DateTime.Now.ToString("yyyyMMddHHmmss")));
                    File.Move(logFilePath, path);
                    // Start opens a new file, creates a new event and queue, and launches another
                    // log thread. This thread waits once on the new event and then leaves its
                    // loop, so the new thread does the writing.
                    Start();
                    m_ManualResetEvent.WaitOne();
                    break;
                }

                lock (this)
                {
                    while (m_StreamWriter != null && m_ConcurrentQueue.Count > 0 && m_ConcurrentQueue.TryDequeue(out LogData logData))
                    {
                        if (!m_ThreadRunning)
                        {
                            break;
                        }
                        // Entries are stamped with the write time, not the time they were logged.
                        // Plain logs get no leading newline, while warnings and errors are set
                        // apart by a newline and followed by their stack trace.
                        if (logData.level == LogType.Log)
                        {
                            m_StreamWriter.Write("[Log][" + DateTime.Now.ToString("yyyyMMddHHmmss") + "]" + logData.log);
                        }
                        else if (logData.level == LogType.Warning)
                        {
                            m_StreamWriter.Write('\n');
                            m_StreamWriter.Write("[Warning][" + DateTime.Now.ToString("yyyyMMddHHmmss") + "]" + logData.log);
                            m_StreamWriter.Write('\n');
                            m_StreamWriter.Write(logData.trace);
                        }
                        else
                        {
                            m_StreamWriter.Write('\n');
                            m_StreamWriter.Write("[Error][" + DateTime.Now.ToString("yyyyMMddHHmmss") + "]" + logData.log);
                            m_StreamWriter.Write('\n');
                            m_StreamWriter.Write(logData.trace);

                        }
                        m_StreamWriter.Write("\r\n");
                    }

                    // Resetting here makes the next WaitOne block until a new message or Stop sets
                    // the event again.
                    if (m_ThreadRunning)
                    {
                        m_StreamWriter?.Flush();
                        m_ManualResetEvent?.Reset();
                    }
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Holds one queued message: its text, stack trace and Unity log level.
        /// </summary>
        private class LogData
        {
            public string log { get; set; }
            public string trace { get; set; }
            public LogType level { get; set; }
        }

    }
}
