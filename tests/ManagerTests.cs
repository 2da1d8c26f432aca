using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ManagerTests
{
	[Fact]
	public void SetObjectVisibiltyNewShrinksTheNamedObject()
	{
		Engine.LoadScene(() => {
			new GameObject("lampWall");
			GameObject manager = new GameObject("Manager");
			manager.AddComponent<ManagerScript>().theText = manager.AddComponent<TextMesh>();
		});
		Engine.Frame(1 / 60f);

		GameObject.Find("Manager").SendMessage("SetObjectVisibiltyNew", "lampWall/false");

		Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("lampWall").transform.localScale);
		Assert.Equal("Visibility called with lampWall and 0", GameObject.Find("Manager").GetComponent<TextMesh>().text);
	}
}
