/*
 * Holds per-game connection settings in two lists that share one game index. One list holds URL
 * records, parsed from comma-separated lines or copied from Versions; the other holds server trees
 * grouped by game, area and line. A URL record must exist before AddData can add servers at that
 * index, because each tree takes its game name from the matching record. Slots in the tree list
 * may be null, either padded by AddGameDataAt or cleared by ClearData.
 */
using System;
using System.Collections.Generic;

namespace LoginMain
{
    public class ServerAddressUrlData
    {
        public string game;
        public string url;
        public string updateUrl;
        public string downloadUrl;
        public string manulDownloadUrl;
    }

    public class ServerAddressGameData
    {
        public string game;
        /// <summary>
        /// The list reference is fixed, but ServerAddressHandler.AddData fills its contents.
        /// </summary>
        public readonly List<ServerAddressAreaData> areas = new List<ServerAddressAreaData>();
    }

    public class ServerAddressAreaData
    {
        public string area;
        public readonly List<ServerAddressLineData> lines = new List<ServerAddressLineData>();
    }

    public class ServerAddressLineData
    {
        public string game;
        public string serverId;
        public string ip;
        public string port;
        public string area;
        public string areaLine;
    }


    public class ServerAddressHandler
    {
        private List<ServerAddressGameData> m_GameDatas;
        private List<ServerAddressUrlData> m_GameUrlDatas;

        public ServerAddressHandler()
        {
            m_GameDatas = new List<ServerAddressGameData>();
            m_GameUrlDatas = new List<ServerAddressUrlData>();
        }

        /// <summary>
        /// Expects "game,url,updateUrl,downloadUrl[,manualDownloadUrl]"; "g,a,b,c" stores a record
        /// with no manual URL. Input with fewer than four fields is ignored, and fields past the
        /// fifth are dropped. Records are appended, so their order sets the game index.
        /// </summary>
        public void AddUrlData(string urlData)
        {
            string[] infos = urlData.Split(',');

            if (infos.Length < 4)
            {
                return;
            }

            string game = infos[0];
            string url = infos[1];
            string updateUrl = infos[2];
            string downloadUrl = infos[3];
            string manulDownloadUrl = null;

            if (infos.Length >= 5)
            {
                manulDownloadUrl = infos[4];
            }

            var gameUrlData = new ServerAddressUrlData()
            {
                game = game,
                url = url,
                updateUrl = updateUrl,
                downloadUrl = downloadUrl,
                manulDownloadUrl = manulDownloadUrl
            };
            m_GameUrlDatas.Add(gameUrlData);
        }

        /// <summary>
        /// Returns the live list, so changes the caller makes alter the handler's data.
        /// </summary>
        public List<ServerAddressUrlData> GetGameUrlDatas()
        {
            return m_GameUrlDatas;
        }

        public ServerAddressUrlData GetGameUrlData(int index)
        {
            // Only the upper bound is checked; a negative index reaches the list indexer and
            // throws ArgumentOutOfRangeException.
            if (index < m_GameUrlDatas.Count)
            {
                return m_GameUrlDatas[index];
            }

            return null;
        }
        
        /// <summary>
        /// An existing record is overwritten field by field. A missing one is appended at the end
        /// rather than at index, so with two records and index 5 the new record becomes index 2.
        /// </summary>
        public void UpdateGameUrlData(int index, Versions addressUrlData)
        {
            var data = GetGameUrlData(index);
            if (data == null)
            {
                data = new ServerAddressUrlData()
                {
                    game = addressUrlData.name,
                    downloadUrl = addressUrlData.upDataUrl,
                    updateUrl = addressUrlData.upAddrUrl,
                    url = addressUrlData.ipAddrUrl,
                    manulDownloadUrl = addressUrlData.downLoadUrl
                };
                m_GameUrlDatas.Add(data);
            }
            else
            {
                data.game = addressUrlData.name;
                data.downloadUrl = addressUrlData.upDataUrl;
                data.updateUrl = addressUrlData.upAddrUrl;
                data.url = addressUrlData.ipAddrUrl;
                data.manulDownloadUrl = addressUrlData.downLoadUrl;
            }
        }
        

        public void AddGameDataAt(int index, ServerAddressGameData gameData)
        {
            // Pads with nulls until index is valid: with Count 1 and index 3, len is 3, Count
            // becomes 4 and slot 3 is set. When index is already in range, len is zero or less,
            // and the slot is simply overwritten.
            int len = index - m_GameDatas.Count + 1;
            for (int i = 0; i < len; i++)
            {
                m_GameDatas.Add(null);
            }

            m_GameDatas[index] = gameData;
        }

        public List<ServerAddressGameData> GetGameDatas()
        {
            return m_GameDatas;
        }
        public ServerAddressGameData GetGameData(int index)
        {
            if (index < m_GameDatas.Count)
            {
                return m_GameDatas[index];
            }

            return null;
        }

        public int GetGameIndex(string game)
        {
            // Searches the URL records, not the trees, and returns the index of the first exact,
            // case-sensitive name match, or -1.
            for (int i = 0; i < m_GameUrlDatas.Count; i++)
            {
                if (m_GameUrlDatas[i].game == game)
                {
                    return i;
                }
            }

            return -1;
        }
        
        public void ClearData(int gameIndex)
        {
            if (gameIndex < m_GameDatas.Count)
            {
                // Nulls the slot instead of removing it, so later games keep their indexes.
                m_GameDatas[gameIndex] = null;
            }
        }

        /// <summary>
        /// Expects "ip,port,serverId,area,areaLine"; fields beyond the fifth are ignored. Empty
        /// input, input with too few fields, and an index with no URL record are all dropped
        /// silently.
        /// </summary>
        public void AddData(int gameIndex, string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            
            string[] infos = data.Split(',');

            if (infos.Length < 5)
            {
                return;
            }

            var gameUrlData = GetGameUrlData(gameIndex);

            if (gameUrlData == null)
            {
                return;
            }

            // A missing or cleared tree is recreated on demand and named after the URL record at
            // the same index.
            ServerAddressGameData gameData = GetGameData(gameIndex);
            
            if (gameData == null)
            {
                gameData = new ServerAddressGameData{ game = gameUrlData.game};
                AddGameDataAt(gameIndex, gameData);
            }

            string ip = infos[0];
            string port = infos[1];
            string serverId = infos[2];
            string area = infos[3];
            string areaLine = infos[4];

            ServerAddressLineData lineData = new ServerAddressLineData
            {
                game = gameData.game, serverId = serverId, ip = ip, port = port, area = area, areaLine = areaLine
            };

            // Lines are grouped by exact area name in arrival order, and duplicate lines are not
            // merged.
            ServerAddressAreaData areaData = GetArea(gameData, area);

            if (areaData == null)
            {
                areaData = new ServerAddressAreaData {area = area };
                gameData.areas.Add(areaData);
            }

            areaData.lines.Add(lineData);
        }

        ServerAddressAreaData GetArea(ServerAddressGameData gameData, string areaName)
        {
            for (int i = 0; i < gameData.areas.Count; i++)
            {
                var area = gameData.areas[i];

                if (area.area == areaName)
                {
                    return area;
                }
            }

            return null;
        }

        public void Reset()
        {
            // Only the server trees are cleared; the URL records and their indexes stay for the
            // next round of AddData.
            m_GameDatas.Clear();
        }
    }
}
