using UnityEngine;

Host.AddScene("Level1", () => { });
Host.Load("Level1");
