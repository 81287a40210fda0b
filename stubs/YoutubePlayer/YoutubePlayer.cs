// Stands in for the YouTube player component: PlayVideoAsync hands the url to the object's VideoPlayer,
// plays it and completes at once. No video is fetched or shown.
using System.Threading.Tasks;
using UnityEngine;

namespace YoutubePlayer
{
    public class YoutubePlayer : MonoBehaviour
    {
        public UnityEngine.Video.VideoPlayer secondVidePlayer;

        public Task PlayVideoAsync(string videoUrl)
        {
            UnityEngine.Video.VideoPlayer video = GetComponent<UnityEngine.Video.VideoPlayer>();
            if (video) { video.url = videoUrl; video.Play(); }
            return Task.CompletedTask;
        }
    }
}
