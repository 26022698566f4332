using UnityEngine;


//extension class that adds new methods to the rigidbody object
public static class Rigidbody2DExtension
{
    /// method to add an explosion so one can add it to any object easily with rigidbody components
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius){
        //calculate the direction for the force (not normalised)
        var dir = (body.transform.position - explosionPosition);
        //call the scaling for how far it will travel
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        //add a force to the body ofthe object of explosionforce
        body.AddForce(dir.normalized * explosionForce * wearoff);
    }



    /// method below will allow the explosion to have a shoot upwards effect on impact
    /// they implement modifier value for how large of an effect it has
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {//same set-up as the simple version of this
        // When the body sits at the explosion point, normalized gives a zero vector, so no force
        // is added.
        var dir = (body.transform.position - explosionPosition);
        // Falloff is linear: at distance 2 with radius 5 it is 0.6. Past the radius it turns
        // negative and pulls toward the centre.
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        // With power 10, the 0.6 above gives a push of 6.
        body.AddForce(baseForce);

        //adding the up force to the explosion
        float upWearoff = 1 - upliftModifier / explosionRadius;
        //create the force needed to cause the the shoot up effect for the bits after an explosion
        Vector3 upForce = Vector2.up * explosionForce * upWearoff;//.up == UnityEngine.Vector2 (0, 1)
        //call to apply the force to all the bits in the explosion radius to add the shoot up effect
        body.AddForce(upForce);
    }

}
