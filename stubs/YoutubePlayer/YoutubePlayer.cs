// Stands in for the YouTube player component: PlayVideoAsync records the url and completes at once.
// No video is fetched or played.
using System.Threading.Tasks;
using UnityEngine;

namespace YoutubePlayer
{
    public class YoutubePlayer : MonoBehaviour
    {
        public UnityEngine.Video.VideoPlayer secondVidePlayer;
        public string youtubeUrl;

        public Task PlayVideoAsync(string videoUrl)
        {
            youtubeUrl = videoUrl;
            return Task.CompletedTask;
        }
    }
}
